/*
 * On click, hides the title's option panel and shows the menu again.
 */
using UnityEngine;

public class backButton : MonoBehaviour {

	void OnClick()
	{
		touchscreen.g_Title.m_pMenu.SetActive(true);
		touchscreen.g_Title.m_pOption.SetActive(false);
	}
}
