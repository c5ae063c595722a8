/*
 * On click, hides the title menu and shows the option panel.
 */
using UnityEngine;

public class optionButton : MonoBehaviour {

	void OnClick()
	{
		touchscreen.g_Title.m_pMenu.SetActive(false);
		touchscreen.g_Title.m_pOption.SetActive(true);
	}
}
