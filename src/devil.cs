/*
 * On click, picks devil, index 1, through SelectUser.g_SelectUser.SetUser.
 */
using UnityEngine;

public class devil : MonoBehaviour {
	
	void OnClick()
	{
		SelectUser.g_SelectUser.SetUser ("devil",1);
	}
}
