/*
 * Sequences the versus screen through the shared FadeBG.m_iFadeInOut value. 0.1 seconds after
 * Start it plays the "vs" sound and fades out. State 21 switches to 100 and loads both picks.
 * Three seconds later it fades in, and state 22 loads the "game" scene.
 */
using UnityEngine;

public class VSManager : MonoBehaviour {
	public GameObject[] 	m_pUser = new GameObject[2];
	private bool			bFadeIn;
	
	private float			fTime;
	
	// Use this for initialization
	private void Start ()
	{
		bFadeIn 	= true;
		
		fTime		= Time.time;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (bFadeIn == true)
		{
			if (Time.time - fTime > 0.1f)
			{
				bFadeIn = false;
	
				Sound.Instance.PlaySound("vs");
				FadeBG.FadeOut();
			}
		}
		
		if (FadeBG.m_iFadeInOut == 21)
		{
			FadeBG.m_iFadeInOut = 100;
			fTime		= Time.time;
			
			m_pUser[0].GetComponent<VSUser>().SetChar(Global.Instance.m_iSelectChar1, 0);
			m_pUser[1].GetComponent<VSUser>().SetChar(Global.Instance.m_iSelectChar2, 1);
		}

		if (FadeBG.m_iFadeInOut == 100 && Time.time - fTime > 3.0f)
		{
			FadeBG.FadeIn();
		}
		
		if (FadeBG.m_iFadeInOut == 22)
		{
			FadeBG.m_iFadeInOut = -1;
			Application.LoadLevel("game");
		}
	}
}
