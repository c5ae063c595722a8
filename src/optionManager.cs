/*
 * Keeps the option screen's three labels in step with Global.Instance. Level values 14, 50, 200
 * and 500 show HELL, HARD, NORMAL and EASY. BGM and SOUND show ON only when their value is 1, and
 * OFF otherwise. Start registers the instance as g_Option, which the option buttons use, and
 * writes the labels once. Update rewrites them every frame, so a change to the globals shows up
 * even when it doesn't come through those buttons.
 */
using UnityEngine;

public class optionManager : MonoBehaviour {

	public GameObject m_pLevel;
	public GameObject m_pBgm;
	public GameObject m_pSound;
	
	public static optionManager g_Option = null;
	
	// Use this for initialization
	void Start () {
		if(null == g_Option)
		{
			gameObject.name	= GetType().ToString();
			g_Option = GameObject.Find (gameObject.name).GetComponent<optionManager>();	
		}
		
		
		// Any other level value leaves the label text unchanged.
		if(Global.Instance.m_iLevel == 14)
		{
			m_pLevel.GetComponent<SetString>().SetText("HELL");
		}
		
		if(Global.Instance.m_iLevel == 50)
		{
			m_pLevel.GetComponent<SetString>().SetText("HARD");	
		}
		
		if(Global.Instance.m_iLevel == 200)
		{
			m_pLevel.GetComponent<SetString>().SetText("NORMAL");
		}
		
		if(Global.Instance.m_iLevel == 500)
		{
			m_pLevel.GetComponent<SetString>().SetText("EASY");			
		}
		
		if(Global.Instance.m_iBGM == 1)
		{
			m_pBgm.GetComponent<SetString>().SetText("ON");
		}else{
			m_pBgm.GetComponent<SetString>().SetText("OFF");
		}
		
		if(Global.Instance.m_iSOUND == 1)
		{
			m_pSound.GetComponent<SetString>().SetText("ON");
		}else{
			m_pSound.GetComponent<SetString>().SetText("OFF");
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Global.Instance.m_iLevel == 14)
		{
			m_pLevel.GetComponent<SetString>().SetText("HELL");
		}
		
		if(Global.Instance.m_iLevel == 50)
		{
			m_pLevel.GetComponent<SetString>().SetText("HARD");	
		}
		
		if(Global.Instance.m_iLevel == 200)
		{
			m_pLevel.GetComponent<SetString>().SetText("NORMAL");
		}
		
		if(Global.Instance.m_iLevel == 500)
		{
			m_pLevel.GetComponent<SetString>().SetText("EASY");			
		}
		
		if(Global.Instance.m_iBGM == 1)
		{
			m_pBgm.GetComponent<SetString>().SetText("ON");
		}else{
			m_pBgm.GetComponent<SetString>().SetText("OFF");
		}
		
		if(Global.Instance.m_iSOUND == 1)
		{
			m_pSound.GetComponent<SetString>().SetText("ON");
		}else{
			m_pSound.GetComponent<SetString>().SetText("OFF");
		}
		
	}
}
