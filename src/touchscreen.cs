/*
 * Runs the title screen. Start loads LEVEL, BGM and SOUND from PlayerPrefs, registers g_Title, and
 * hides the menu and option panels. Update starts a fade-out 0.1 seconds after Start. It shows the
 * menu on a click once FadeBG.m_iFadeInOut is 21, and loads the select scene when it reaches 22.
 */
using UnityEngine;

public class touchscreen : MonoBehaviour {
	
	private bool bFadeIn = true;
	private float fTime = 0;
	
	public GameObject m_pMenu;
	public GameObject m_pOption;
	
	public static touchscreen g_Title = null;
	// Use this for initialization
	void Start () {
		Global.Instance.m_iLevel = PlayerPrefs.GetInt ("LEVEL");
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run gets level 500, BGM 1 and
		// SOUND 1.
		if(Global.Instance.m_iLevel == 0)
		{
			Global.Instance.m_iLevel = 500;
		}
		
		Global.Instance.m_iBGM = PlayerPrefs.GetInt ("BGM");
		if(Global.Instance.m_iBGM == 0)
		{
			Global.Instance.m_iBGM = 1;
		}
		
		Global.Instance.m_iSOUND = PlayerPrefs.GetInt ("SOUND");
		if(Global.Instance.m_iSOUND == 0)
		{
			Global.Instance.m_iSOUND = 1;
		}

		if(null == g_Title)
		{
			gameObject.name	= GetType().ToString();
			g_Title = GameObject.Find (gameObject.name).GetComponent<touchscreen>();	
		}
		
		bFadeIn = true;
		fTime = Time.time;
		
		m_pMenu.SetActive (false);
		m_pOption.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time - fTime > 0.1f)
		{
			if(bFadeIn)
			{
				bFadeIn = false;
				FadeBG.FadeOut();
			}
		}
		
		
		if(Input.GetMouseButtonDown(0))
		{
			if(FadeBG.m_iFadeInOut == 21)
			{
				Global.Instance.m_bSetEnemyFlag= false;
				Global.Instance.m_bEndingFlag = false;
				FadeBG.m_iFadeInOut = -1;

				
				m_pMenu.SetActive(true);
				
			}
		}
		
		if(FadeBG.m_iFadeInOut == 22)
		{
			FadeBG.m_iFadeInOut = -1;
			
			
			Application.LoadLevel ("select");
		}
		
	}
}
