/*
 * On click, picks moai, index 6, through SelectUser.g_SelectUser.SetUser.
 */
using UnityEngine;

public class moai : MonoBehaviour {
	
	void OnClick()
	{
		SelectUser.g_SelectUser.SetUser ("moai", 6);
	}
}
