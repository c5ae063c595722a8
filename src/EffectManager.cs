/*
 * Copies the m_pEffect prefab for each spark, giving it its own AniMgr loaded from the "effect"
 * files. Each fixed step draws every spark at its stored spot until _end_motion returns true for
 * its type; then the copy is destroyed and dropped from the list. The first Start sets
 * g_EffectMgr, through which other scripts reach it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hit sparks (types 0, 1, 2) and the guard spark (3): each plays its frame of the "effect"
/// animation once, then is destroyed.
/// </summary>
public class EffectManager : MonoBehaviour {
	public static EffectManager	g_EffectMgr = null;

	public GameObject			m_pEffect;

	private class stEffect
	{
		public GameObject	m_pObject;
		public AniMgr		m_pAni = new AniMgr();
		public int			m_iType;
		public float		m_fX;
		public float		m_fY;
	};
	private List<stEffect>		m_EffectList = new List<stEffect>();

	private void Start ()
	{
		if (null == g_EffectMgr)
		{
			gameObject.name	= GetType().ToString();
			g_EffectMgr = GameObject.Find(gameObject.name).GetComponent<EffectManager>();
		}
	}

	public void AddEffect(float x, float y, int iType)
	{
		stEffect pEffect = new stEffect();
		pEffect.m_pObject = (GameObject)Instantiate(m_pEffect, new Vector3(x, y, 0), Quaternion.identity);
		pEffect.m_pAni.AniLoad("effect", "effect");
		pEffect.m_iType = iType;
		pEffect.m_fX = x;
		pEffect.m_fY = y;
		m_EffectList.Add(pEffect);
	}

	private void FixedUpdate ()
	{
		// Walking backwards lets RemoveAt drop an entry without skipping the next one.
		for (int i = m_EffectList.Count - 1; i >= 0; i--)
		{
			stEffect pEffect = m_EffectList[i];
			if (pEffect.m_pAni._end_motion(pEffect.m_iType))
			{
				Destroy(pEffect.m_pObject);
				m_EffectList.RemoveAt(i);
			}
			else
			{
				pEffect.m_pAni.Draw(pEffect.m_fX, pEffect.m_fY, 1, pEffect.m_pObject.GetComponent<Renderer>().material, pEffect.m_pObject.transform);
			}
		}
	}
}
