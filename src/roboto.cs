/*
 * On click, picks roboto, index 7, through SelectUser.g_SelectUser.SetUser.
 */
using UnityEngine;

public class roboto : MonoBehaviour {
	
	void OnClick()
	{
		SelectUser.g_SelectUser.SetUser ("roboto", 7);
	}
}
