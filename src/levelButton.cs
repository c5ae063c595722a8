/*
 * On click, cycles the level 500 to 200 to 50 to 14 and back to 500. It saves the level under the
 * LEVEL PlayerPrefs key and sets the label to EASY, NORMAL, HARD or HELL.
 */
using UnityEngine;

public class levelButton : MonoBehaviour {

	void OnClick(){
		// A level outside these four values stays as it is, and no label text is set.
		if(Global.Instance.m_iLevel == 500)
		{
			Global.Instance.m_iLevel = 200;	
		}else if(Global.Instance.m_iLevel == 200)
		{
			Global.Instance.m_iLevel = 50;
			
		}else if(Global.Instance.m_iLevel == 50)
		{
			Global.Instance.m_iLevel = 14;
			
		}else if(Global.Instance.m_iLevel == 14)
		{
			Global.Instance.m_iLevel = 500;	
		}
		
		PlayerPrefs.SetInt ("LEVEL", Global.Instance.m_iLevel);

		if(Global.Instance.m_iLevel == 500)
		{
			optionManager.g_Option.m_pLevel.GetComponent<SetString>().SetText("EASY");
		}
		
		if(Global.Instance.m_iLevel == 200)
		{
			optionManager.g_Option.m_pLevel.GetComponent<SetString>().SetText("NORMAL");	
		}
		
		if(Global.Instance.m_iLevel == 50)
		{
			optionManager.g_Option.m_pLevel.GetComponent<SetString>().SetText("HARD");		
		}
		
		if(Global.Instance.m_iLevel == 14)
		{
			optionManager.g_Option.m_pLevel.GetComponent<SetString>().SetText("HELL");				
		}
		
	}
}
