using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's input from the keyboard: arrows are held directions, Z is A (punch) and X is B
/// (kick). Directions are numbered as on a keypad: 5 neutral, 4 left, 6 right, 2 down, 1
/// down-left, 3 down-right.
/// </summary>
public class KeyCommand : MonoBehaviour {
	public static KeyCommand	g_Key = null;

	public bool		m_bAKey;
	public bool		m_bBKey;
	public bool		m_bYKey;

	// CommandCheck returns index + 1 of the last three directions: 1 left-neutral-left .. 7 down-neutral-down.
	private int[]		m_iCommand = {454, 656, 214, 236, 421, 623, 252};
	private int			m_iLastDir = 5;
	private List<int>	m_DirList = new List<int>();
	private List<float>	m_TimeList = new List<float>();

	private void Start ()
	{
		if (null == g_Key)
		{
			gameObject.name	= GetType().ToString();
			g_Key = GameObject.Find(gameObject.name).GetComponent<KeyCommand>();
		}
	}

	private void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Z))
			m_bAKey = true;
		if (Input.GetKeyDown(KeyCode.X))
			m_bBKey = true;
	}

	public bool LTKey()
	{
		return Input.GetKey(KeyCode.LeftArrow);
	}

	public bool RTKey()
	{
		return Input.GetKey(KeyCode.RightArrow);
	}

	public bool UPKey()
	{
		return Input.GetKey(KeyCode.UpArrow);
	}

	public bool DNKey()
	{
		return Input.GetKey(KeyCode.DownArrow);
	}

	public bool UPLTKey()
	{
		return UPKey() && LTKey();
	}

	public bool UPRTKey()
	{
		return UPKey() && RTKey();
	}

	/// <summary>
	/// Records the held direction with its time when it changes.
	/// </summary>
	public void InputCommand()
	{
		int iDir = 5;
		if (LTKey()) iDir -= 1;
		if (RTKey()) iDir += 1;
		if (DNKey()) iDir -= 3;
		if (UPKey()) iDir += 3;

		if (iDir != m_iLastDir)
		{
			m_iLastDir = iDir;
			m_DirList.Add(iDir);
			m_TimeList.Add(Time.time);
		}
	}

	/// <summary>
	/// The command formed by the last three changes when they came within 0.5 s, else 0.
	/// </summary>
	public int CommandCheck()
	{
		int n = m_DirList.Count;
		if (n < 3 || Time.time - m_TimeList[n - 3] > 0.5f)
			return 0;
		int iLast = m_DirList[n - 3] * 100 + m_DirList[n - 2] * 10 + m_DirList[n - 1];
		return System.Array.IndexOf(m_iCommand, iLast) + 1;
	}

	public void InitCommand()
	{
		m_DirList.Clear();
		m_TimeList.Clear();
	}
}
