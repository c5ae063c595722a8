using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns projectiles from a prefab and removes them once they hit or leave the screen.
/// </summary>
public class JangManager : MonoBehaviour {
	public static JangManager	g_JangMgr = null;

	public GameObject			m_pJang;

	private const float			SCREEN_X = 250;		// 화면 밖
	private List<GameObject>	m_JangList = new List<GameObject>();

	private void Start ()
	{
		if (null == g_JangMgr)
		{
			gameObject.name	= GetType().ToString();
			g_JangMgr = GameObject.Find(gameObject.name).GetComponent<JangManager>();
		}
	}

	public void AddJang(float x, float y, int iUserIndex, int iType, int iTeam, int iDir)
	{
		GameObject pObject = (GameObject)Instantiate(m_pJang, new Vector3(x, y, 0), Quaternion.identity);
		Jang pJang = pObject.GetComponent<Jang>();
		pJang.m_fX = x;
		pJang.m_fY = y;
		pJang.m_iUserIndex = iUserIndex;
		pJang.m_iType = iType;
		pJang.m_iDir = (Jang.DIR)iDir;
		pJang.m_bLife = true;
		m_JangList.Add(pObject);
	}

	// That user's live projectile, or null.
	public GameObject GetJang(int iUserIndex)
	{
		return FindJang(iUserIndex, true);
	}

	// A live projectile of another user, or null.
	public GameObject GetOtherJang(int iUserIndex)
	{
		return FindJang(iUserIndex, false);
	}

	private GameObject FindJang(int iUserIndex, bool bOwn)
	{
		foreach (GameObject pObject in m_JangList)
		{
			Jang pJang = pObject.GetComponent<Jang>();
			if (pJang.m_bLife && (pJang.m_iUserIndex == iUserIndex) == bOwn)
				return pObject;
		}
		return null;
	}

	private void FixedUpdate ()
	{
		for (int i = m_JangList.Count - 1; i >= 0; i--)
		{
			Jang pJang = m_JangList[i].GetComponent<Jang>();
			if (!pJang.m_bLife || Mathf.Abs(pJang.m_fX) > SCREEN_X)
			{
				Destroy(m_JangList[i]);
				m_JangList.RemoveAt(i);
			}
		}
	}
}
