/*
 * Toggles Global.Instance.m_iSOUND on click; any value other than 1 becomes 1, and 1 becomes -1.
 * It saves the value under the SOUND PlayerPrefs key and sets the label to ON or OFF.
 */
using UnityEngine;

public class soundbutton : MonoBehaviour {

	void OnClick()
	{
		if(Global.Instance.m_iSOUND == 1)
		{
			Global.Instance.m_iSOUND = -1;
		}else{
			Global.Instance.m_iSOUND = 1;
		}
		PlayerPrefs.SetInt ("SOUND",Global.Instance.m_iSOUND);
		
		if(Global.Instance.m_iSOUND == 1)
		{
			optionManager.g_Option.m_pSound.GetComponent<SetString>().SetText("ON");
		}else{
			optionManager.g_Option.m_pSound.GetComponent<SetString>().SetText("OFF");
		}
		
	}
}
