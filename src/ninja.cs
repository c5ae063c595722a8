/*
 * On click, picks ninja, index 2, through SelectUser.g_SelectUser.SetUser.
 */
using UnityEngine;

public class ninja : MonoBehaviour {
	
	
	void OnClick()
	{
		SelectUser.g_SelectUser.SetUser ("ninja",2);
	}
}
