/*
 * On click, picks billy, index 0, through SelectUser.g_SelectUser.SetUser.
 */
using UnityEngine;

public class billy : MonoBehaviour {

	void OnClick()
	{
		SelectUser.g_SelectUser.SetUser ("billy",0);
	}
}
