/*
 * Writes the given text into this object's TextMesh.
 */
using UnityEngine;

public class SetString : MonoBehaviour {

	public void SetText(string szText)
	{
		GetComponent<TextMesh>().text = szText;
	}
}
