/*
 * Plays frame 1 of the "ryu" set, advancing and drawing it every physics step.
 */
using UnityEngine;

public class AniPlane : MonoBehaviour {
	private AniMgr		m_pAni = new AniMgr();
	// Use this for initialization
	private void Start ()
	{
		m_pAni.AniLoad("ryu", "ryu");
	}
	
	private void FixedUpdate ()
	{
		m_pAni._Ani(1);
		m_pAni.Draw(0.0f, 0.0f, 1, renderer.material, transform);
	}
}
