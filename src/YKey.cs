using UnityEngine;

/// <summary>
/// On-screen Y button. The press only reaches KeyCommand on the next Update, and the release clears
/// it right away.
/// </summary>
public class YKey : MonoBehaviour {
	private bool 		m_bPress;
	// Use this for initialization
	private void Start ()
	{
		m_bPress	= false;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (m_bPress == true){
			m_bPress 	= false;
			
			// m_bPress is reset here, so m_bYKey is set only once per press and is not set again
			// each frame while the button is held.
			KeyCommand.g_Key.m_bYKey = true;
		}
	}
	
	private void OnPress1()
	{
		m_bPress = true;	
	}
	private void OnRelease1()
	{
		m_bPress	= false;

		KeyCommand.g_Key.m_bYKey = false;
	}

}
