/*
 * On click, picks bae, index 4, through SelectUser.g_SelectUser.SetUser.
 */
using UnityEngine;

public class bae : MonoBehaviour {

	void OnClick()
	{
		SelectUser.g_SelectUser.SetUser ("bae",4);
	}
}
