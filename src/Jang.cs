using UnityEngine;

/// <summary>
/// A projectile: flies in m_iDir, drawn with frame m_iType of the "jang" animation.
/// </summary>
public class Jang : MonoBehaviour {
	public enum DIR
	{
		DIR_NONE = 0,
		DIR_RIGHT,
		DIR_LEFT
	};

	private const float	SPEED = 300;		// 초당 이동 거리

	public float		m_fX;
	public float		m_fY;
	public bool			m_bLife;
	public DIR			m_iDir;
	public int			m_iUserIndex;
	public int			m_iType;

	private AniMgr		m_pAni = new AniMgr();

	private void Start ()
	{
		m_pAni.AniLoad("jang", "jang");
	}

	private void FixedUpdate ()
	{
		if (m_iDir == DIR.DIR_RIGHT)
			m_fX += Global.Instance.GetAddX(SPEED);
		else
			m_fX -= Global.Instance.GetAddX(SPEED);

		m_pAni._Ani(m_iType);
		m_pAni.Draw(m_fX, m_fY, (int)m_iDir, renderer.material, transform);
	}
}
