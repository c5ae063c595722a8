// The host's part: starts the "title" scene, then reads the player's commands, one a line,
// and prints each scene that loads and each sound and music that plays.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Index into Engine.m_Events of the first event not yet written, so each event is printed once
	/// however many frames pass between prints.
	/// </summary>
	static int m_iPrinted;

	public static void Main()
	{
		Scenes.Register();
		Run(Console.In, Console.Out);
	}

	public static void Run(TextReader pIn, TextWriter pOut)
	{
		// Events logged before this run are skipped, so the output starts with what loading the
		// title scene records.
		m_iPrinted = Engine.m_Events.Count;
		Engine.LoadScene("title");
		PrintEvents(pOut);
		string szLine;
		while ((szLine = pIn.ReadLine()) != null)
		{
			// Splits into at most two parts: the command word, then the rest of the line as one
			// argument, so "click startButton" gives ["click", "startButton"] and a blank line
			// gives none.
			string[] pWords = szLine.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (pWords.Length == 0)
				continue;
			string szArg = pWords.Length > 1 ? pWords[1] : "";
			switch (pWords[0])
			{
			case "wait":
				int iFrames;
				// On a bad number TryParse leaves iFrames at 0, so after the message no frame
				// runs; a negative count runs none either.
				if (!int.TryParse(szArg, out iFrames))
					pOut.WriteLine("wait needs a number of frames");
				for (int i = 0; i < iFrames; i++)
					Frame(pOut);
				break;
			case "tap":
				Engine.Tap();
				Frame(pOut);
				break;
			case "click":
				Send(szArg, "OnClick", pOut);
				break;
			case "touch":
				Send(szArg, "OnPress1", pOut);
				break;
			case "untouch":
				Send(szArg, "OnRelease1", pOut);
				break;
			case "press":
			case "release":
				KeyCode eKey;
				if (!TryKey(szArg, out eKey))
					pOut.WriteLine("keys are left right up down z x");
				else if (pWords[0] == "press")
					Engine.Press(eKey);
				else
					Engine.Release(eKey);
				break;
			case "screen":
				Screen(pOut);
				break;
			default:
				pOut.WriteLine("commands: wait N, tap, click NAME, press KEY, release KEY, touch NAME, untouch NAME, screen");
				break;
			}
		}
	}

	static void Frame(TextWriter pOut)
	{
		Engine.Frame();
		PrintEvents(pOut);
	}

	static void PrintEvents(TextWriter pOut)
	{
		// Writes every event from m_iPrinted to the current end of the list and leaves m_iPrinted
		// at that end.
		for (; m_iPrinted < Engine.m_Events.Count; m_iPrinted++)
			pOut.WriteLine(Engine.m_Events[m_iPrinted]);
	}

	// Sends the message to the active object of that name, then runs a frame.
	static void Send(string szName, string szMessage, TextWriter pOut)
	{
		GameObject pObject = GameObject.Find(szName);
		if (pObject == null)
		{
			pOut.WriteLine("nothing was clicked: no active " + szName);
			return;
		}
		pObject.SendMessage(szMessage);
		Frame(pOut);
	}

	static bool TryKey(string szKey, out KeyCode eKey)
	{
		// Z is the starting value, so the "z" case needs no assignment; on an unknown word eKey
		// stays Z but false is returned.
		eKey = KeyCode.Z;
		switch (szKey)
		{
		case "left": eKey = KeyCode.LeftArrow; return true;
		case "right": eKey = KeyCode.RightArrow; return true;
		case "up": eKey = KeyCode.UpArrow; return true;
		case "down": eKey = KeyCode.DownArrow; return true;
		case "z": return true;
		case "x": eKey = KeyCode.X; return true;
		}
		return false;
	}

	// What would be drawn: each active object with its position, texture and text.
	static void Screen(TextWriter pOut)
	{
		foreach (GameObject pObject in Engine.m_Objects)
		{
			if (!pObject.activeInHierarchy)
				continue;
			Transform pTransform = pObject.transform;
			// Invariant culture keeps a decimal point in any locale; an object at (12.34, -3) with
			// scale 20 prints as "name (12.3, -3) scale 20".
			string szLine = string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.#}, {2:0.#}) scale {3:0.##}", pObject.name, pTransform.position.x, pTransform.position.y, pTransform.localScale.x);
			Renderer pRenderer = pObject.GetComponent<Renderer>();
			if (pRenderer != null && pRenderer.material.mainTexture != null)
				szLine += " texture " + pRenderer.material.mainTexture.name;
			// Alpha is shown only below 1, so an opaque object adds nothing and FadeBG halfway
			// through a fade adds " alpha 0.5".
			if (pRenderer != null && pRenderer.material.color.a < 1)
				szLine += string.Format(CultureInfo.InvariantCulture, " alpha {0:0.##}", pRenderer.material.color.a);
			TextMesh pText = pObject.GetComponent<TextMesh>();
			if (pText != null)
				szLine += " \"" + pText.text + "\"";
			pOut.WriteLine(szLine);
		}
	}
}
