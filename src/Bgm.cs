using UnityEngine;

public class Bgm {
	public static readonly Bgm Instance = new Bgm();

	// Kept across scene loads.
	private AudioSource		m_pSource = null;

	/// <summary>
	/// Loops Resources/bgm/szName, only while music is on.
	/// </summary>
	public void PlayBgm(string szName)
	{
		if (Global.Instance.m_iBGM != 1)
			return;
		if (m_pSource == null)
		{
			GameObject pObject = new GameObject("Bgm");
			Object.DontDestroyOnLoad(pObject);
			m_pSource = pObject.AddComponent<AudioSource>();
		}
		m_pSource.clip = Resources.Load("bgm/" + szName, typeof(AudioClip)) as AudioClip;
		m_pSource.loop = true;
		m_pSource.Play();
	}

	public void StopBgm()
	{
		if (m_pSource != null)
			m_pSource.Stop();
	}
}
