/*
 * Toggles Global.Instance.m_iBGM on click; any value other than 1 becomes 1, and 1 becomes -1. It
 * saves the value under the BGM PlayerPrefs key and sets the label to ON or OFF.
 */
using UnityEngine;

public class bgmButton : MonoBehaviour {
	
	void OnClick(){
		if(Global.Instance.m_iBGM == 1)
		{
			Global.Instance.m_iBGM = -1;
		}else{
			Global.Instance.m_iBGM = 1;
		}
		PlayerPrefs.SetInt ("BGM",Global.Instance.m_iBGM);
		
		if(Global.Instance.m_iBGM == 1)
		{
			optionManager.g_Option.m_pBgm.GetComponent<SetString>().SetText("ON");
		}else{
			optionManager.g_Option.m_pBgm.GetComponent<SetString>().SetText("OFF");
		}
		
	}
}
