using UnityEngine;

/// <summary>
/// The stage background, scrolled when a fighter pushes at a screen edge.
/// </summary>
public class BG : MonoBehaviour {
	public static BG	g_Bg = null;

	private const float	MAX_X = 160;		// 스크롤 한계
	private float		m_fX;

	private void Start ()
	{
		if (null == g_Bg)
		{
			gameObject.name	= GetType().ToString();
			g_Bg = GameObject.Find(gameObject.name).GetComponent<BG>();
		}
	}

	/// <summary>
	/// Scrolls by fX within -MAX_X..MAX_X; false when already at that limit.
	/// </summary>
	public bool AddX(float fX)
	{
		float fNewX = System.Math.Clamp(m_fX + fX, -MAX_X, MAX_X);
		if (fNewX == m_fX)
			return false;
		m_fX = fNewX;
		Vector3 v = transform.position;
		v.x = m_fX;
		transform.position = v;
		return true;
	}
}
