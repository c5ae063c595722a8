/*
 * On click, picks toki, index 5, through SelectUser.g_SelectUser.SetUser.
 */
using UnityEngine;

public class toki : MonoBehaviour {

	void OnClick()
	{
		SelectUser.g_SelectUser.SetUser ("toki", 5);
	}
}
