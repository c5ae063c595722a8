// Drives the example's scenes through the stand-in's frame loop, as a player would.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	static int m_iMark;

	static Play()
	{
		Scenes.Register();
	}

	/// <summary>A fresh start: no keys held, no settings saved, the game state as at launch, then the scene.</summary>
	public static void Load(string szScene)
	{
		foreach (KeyCode eKey in Enum.GetValues<KeyCode>())
			Engine.Release(eKey);
		PlayerPrefs.SetInt("LEVEL", 0);
		PlayerPrefs.SetInt("BGM", 0);
		PlayerPrefs.SetInt("SOUND", 0);
		Global.Instance.m_bSetEnemyFlag = false;
		Global.Instance.m_bEndingFlag = false;
		Global.Instance.m_iStageCount = 0;
		Global.Instance.m_iLevel = 500;
		Global.Instance.m_iBGM = 1;
		Global.Instance.m_iSOUND = 1;
		FadeBG.m_iFadeInOut = -1;
		Engine.LoadScene(szScene);
		m_iMark = Engine.m_Events.Count;
	}

	public static void Wait(int iFrames)
	{
		for (int i = 0; i < iFrames; i++)
			Engine.Frame();
	}

	public static void Until(Func<bool> pDone, int iMaxFrames = 1000)
	{
		for (int i = 0; !pDone(); i++)
		{
			Assert.True(i < iMaxFrames, "timed out");
			Engine.Frame();
		}
	}

	/// <summary>Sends OnClick to the active object of that name and runs a frame.</summary>
	public static void Click(string szName)
	{
		GameObject.Find(szName).SendMessage("OnClick");
		Engine.Frame();
	}

	public static void Tap()
	{
		Engine.Tap();
		Engine.Frame();
	}

	public static bool Shown(string szName)
	{
		return GameObject.Find(szName) != null;
	}

	public static string Text(string szName)
	{
		return GameObject.Find(szName).GetComponent<TextMesh>().text;
	}

	public static string Texture(string szName)
	{
		return GameObject.Find(szName).GetComponent<Renderer>().material.mainTexture.name;
	}

	/// <summary>Scenes loaded and sounds played since the last Load.</summary>
	public static List<string> Events()
	{
		return Engine.m_Events.GetRange(m_iMark, Engine.m_Events.Count - m_iMark);
	}

	public static bool Loaded(string szScene)
	{
		return Events().Contains("scene " + szScene);
	}
}
