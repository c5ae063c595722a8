// Stands in for the Unity engine: the application, its resources, time, input and saved settings.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		// The game's Assets folder, copied beside the build.
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }

		/// <summary>Loads the named scene once the frame ends.</summary>
		public static void LoadLevel(string name)
		{
			Engine.m_szNextScene = name;
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		/// <summary>
		/// Reads Assets/Resources/path with the extension of its kind (.bytes, .png, .wav);
		/// null when there is no such file.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Loaded once: scripts ask for a sprite's texture every frame.
			string szKey = systemTypeInstance.Name + " " + path;
			Object pAsset;
			if (m_Loaded.TryGetValue(szKey, out pAsset))
				return pAsset;

			string szFile = Application.dataPath + "/Resources/" + path;
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && File.Exists(szFile + ".bytes"))
				szFile += ".bytes";
			else if (systemTypeInstance.IsAssignableFrom(typeof(Texture)) && File.Exists(szFile + ".png"))
				szFile += ".png";
			else if (systemTypeInstance.IsAssignableFrom(typeof(AudioClip)) && File.Exists(szFile + ".wav"))
				szFile += ".wav";
			else
				return null;

			byte[] pData = File.ReadAllBytes(szFile);
			if (szFile.EndsWith(".bytes"))
				pAsset = new TextAsset() { bytes = pData };
			else if (szFile.EndsWith(".png"))
				// The size stands big-endian in the PNG header, at bytes 16 and 20.
				pAsset = new Texture() { width = pData[16] << 24 | pData[17] << 16 | pData[18] << 8 | pData[19], height = pData[20] << 24 | pData[21] << 16 | pData[22] << 8 | pData[23] };
			else
				pAsset = new AudioClip();
			pAsset.name = path;
			m_Loaded[szKey] = pAsset;
			return pAsset;
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.m_iFrame * 0.02f; } }
	}

	public enum KeyCode
	{
		LeftArrow,
		RightArrow,
		UpArrow,
		DownArrow,
		Z,
		X
	}

	public static class Input
	{
		internal static HashSet<KeyCode> m_Held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> m_Down = new HashSet<KeyCode>();
		internal static bool m_bMouseDown;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && m_bMouseDown;
		}

		public static bool GetKey(KeyCode key)
		{
			return m_Held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return m_Down.Contains(key);
		}
	}

	/// <summary>Settings kept in a file beside the build, so that they survive a restart.</summary>
	public static class PlayerPrefs
	{
		static string m_szPath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, int> Read()
		{
			Dictionary<string, int> pPrefs = new Dictionary<string, int>();
			if (File.Exists(m_szPath))
			{
				foreach (string szLine in File.ReadAllLines(m_szPath))
				{
					string[] pPair = szLine.Split('=');
					pPrefs[pPair[0]] = int.Parse(pPair[1]);
				}
			}
			return pPrefs;
		}

		public static int GetInt(string key)
		{
			int iValue;
			return Read().TryGetValue(key, out iValue) ? iValue : 0;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> pPrefs = Read();
			pPrefs[key] = value;
			List<string> pLines = new List<string>();
			foreach (KeyValuePair<string, int> pPair in pPrefs)
				pLines.Add(pPair.Key + "=" + pPair.Value);
			File.WriteAllLines(m_szPath, pLines);
		}
	}

	public static class Debug
	{
		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
