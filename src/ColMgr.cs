using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attack boxes of a fighter, one StrMain per animation with one strCol per motion. Layout, all
/// 16-bit values as AniMgr: Total_Frame, LoadAni, then per frame and motion ATT, AX1, AY1, AX2, AY2.
/// </summary>
public class ColMgr {
	private List<StrMain>	m_MainList = new List<StrMain>();

	public void ColLoad(string szFileName)
	{
		m_MainList.Clear();
		byte[] RawData = (Resources.Load(szFileName) as TextAsset).bytes;
		int offset = 0;
		int Total_Frame = Parse.Instance.GetShort(RawData, offset);
		offset += 2;
		int LoadAni = Parse.Instance.GetShort(RawData, offset);
		offset += 2;

		for (int i = 0; i < Total_Frame; i++)
		{
			StrMain pMain = new StrMain();
			for (int j = 0; j < LoadAni; j++)
			{
				strCol pCol = new strCol();
				pCol.Motion = j;
				pCol.ATT = Parse.Instance.GetShort(RawData, offset);
				pCol.AX1 = Parse.Instance.GetShort(RawData, offset + 2);
				pCol.AY1 = Parse.Instance.GetShort(RawData, offset + 4);
				pCol.AX2 = Parse.Instance.GetShort(RawData, offset + 6);
				pCol.AY2 = Parse.Instance.GetShort(RawData, offset + 8);
				pCol.SAVEATT = pCol.ATT;
				offset += 10;
				pMain.m_ColList.Add(pCol);
			}
			m_MainList.Add(pMain);
		}
	}

	// null when ani or motion is out of range
	private strCol GetCol(int ani, int motion)
	{
		if (ani < 0 || ani >= m_MainList.Count)
			return null;
		if (motion < 0 || motion >= m_MainList[ani].m_ColList.Count)
			return null;
		return m_MainList[ani].m_ColList[motion];
	}

	public int GetAX1(int ani, int motion)
	{
		strCol pCol = GetCol(ani, motion);
		return pCol == null ? 0 : pCol.AX1;
	}

	public int GetAY1(int ani, int motion)
	{
		strCol pCol = GetCol(ani, motion);
		return pCol == null ? 0 : pCol.AY1;
	}

	public int GetAX2(int ani, int motion)
	{
		strCol pCol = GetCol(ani, motion);
		return pCol == null ? 0 : pCol.AX2;
	}

	public int GetAY2(int ani, int motion)
	{
		strCol pCol = GetCol(ani, motion);
		return pCol == null ? 0 : pCol.AY2;
	}

	public int GetATT(int ani, int motion)
	{
		strCol pCol = GetCol(ani, motion);
		return pCol == null ? 0 : pCol.ATT;
	}

	public void SetATTClear(int ani, int motion)
	{
		strCol pCol = GetCol(ani, motion);
		if (pCol != null)
			pCol.ATT = 0;
	}

	// Puts back every attack that SetATTClear cleared.
	public void Restore()
	{
		foreach (StrMain pMain in m_MainList)
		{
			foreach (strCol pCol in pMain.m_ColList)
				pCol.ATT = pCol.SAVEATT;
		}
	}
}
