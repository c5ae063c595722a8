/*
 * On click, picks gae, index 3, through SelectUser.g_SelectUser.SetUser.
 */
using UnityEngine;

public class gae : MonoBehaviour {

	void OnClick()
	{
		SelectUser.g_SelectUser.SetUser ("gae",3);
	}
}
