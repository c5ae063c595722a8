using UnityEngine;

/// <summary>
/// The black full-screen plane of every scene. FadeOut fades it away and sets m_iFadeInOut to
/// 21 when done; FadeIn fades to black and sets 22. While a fade runs the value is 1 or 2.
/// </summary>
public class FadeBG : MonoBehaviour {
	public static int		m_iFadeInOut = 0;

	private const float		FADE_SPEED = 2.0f;		// 초당 알파 변화
	private float			m_fAlpha;

	public static void FadeIn()
	{
		m_iFadeInOut = 1;
	}

	public static void FadeOut()
	{
		m_iFadeInOut = 2;
	}

	private void Start ()
	{
		m_fAlpha = 1.0f;
		renderer.material.color = new Color(0, 0, 0, m_fAlpha);
	}

	private void Update ()
	{
		if (m_iFadeInOut == 1)
		{
			m_fAlpha += Global.Instance.GetAddX(FADE_SPEED);
			if (m_fAlpha >= 1.0f)
			{
				m_fAlpha = 1.0f;
				m_iFadeInOut = 22;
			}
		}
		if (m_iFadeInOut == 2)
		{
			m_fAlpha -= Global.Instance.GetAddX(FADE_SPEED);
			if (m_fAlpha <= 0.0f)
			{
				m_fAlpha = 0.0f;
				m_iFadeInOut = 21;
			}
		}
		renderer.material.color = new Color(0, 0, 0, m_fAlpha);
	}
}
