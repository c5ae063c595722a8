using UnityEngine;

public class Sound {
	public static readonly Sound Instance = new Sound();

	/// <summary>
	/// Plays Resources/sound/szName once, only while sound is on.
	/// </summary>
	public void PlaySound(string szName)
	{
		if (Global.Instance.m_iSOUND != 1)
			return;
		AudioSource.PlayClipAtPoint(Resources.Load("sound/" + szName, typeof(AudioClip)) as AudioClip, new Vector3(0, 0, 0));
	}
}
