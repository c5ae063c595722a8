using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game state kept across scenes: the chosen fighters, the eleven stages and the settings.
/// </summary>
public class Global {
	public static readonly Global Instance = new Global();

	public int			m_iSelectChar1;
	public int			m_iSelectChar2;
	public bool			m_bSetEnemyFlag;
	public bool			m_bEndingFlag;
	public int			m_iStageCount;
	public int[]		m_iStage = new int[11];		// 스테이지별 상대
	public int			m_iLevel;
	public int			m_iBGM;
	public int			m_iSOUND;
	public int			m_iMyIndex;

	private System.Random	m_pRandom = new System.Random();
	// File names in the order of User.CHAR.
	private string[]	m_szSprChar = {"billy", "devil", "ninja", "gae", "bae", "toki", "moai", "roboto", "iyori", "supergario", "brlee", "garius"};

	/// <summary>
	/// Stages 0..6 are the seven other selectable fighters (0..7) in random order, then the four
	/// kings 8 to 11.
	/// </summary>
	public void SetRandomEnemy()
	{
		List<int> pList = new List<int>();
		for (int i = 0; i < 8; i++)
		{
			if (i != m_iSelectChar1)
				pList.Add(i);
		}
		for (int i = 0; i < 7; i++)
		{
			int k = random(pList.Count);
			m_iStage[i] = pList[k];
			pList.RemoveAt(k);
		}
		for (int i = 7; i < m_iStage.Length; i++)
		{
			m_iStage[i] = i + 1;
		}
		m_iStageCount = 0;
	}

	public string GetSprChar(int ichar)
	{
		return m_szSprChar[ichar];
	}

	// 0 .. n-1
	public int random(int n)
	{
		return m_pRandom.Next(n);
	}

	public bool GetProbabilty(double p)
	{
		return m_pRandom.NextDouble() < p;
	}

	public float GetDistance(float x1, float x2)
	{
		return Mathf.Abs(x1 - x2);
	}

	public float GetAddX(float x)
	{
		return x * Time.deltaTime;
	}

	/// <summary>
	/// True when box 1 (left, bottom, right, top) and box 2 overlap.
	/// </summary>
	public bool HITCHECK(float l1, float b1, float r1, float t1, float l2, float b2, float r2, float t2)
	{
		return l1 < r2 && l2 < r1 && b1 < t2 && b2 < t1;
	}
}
