/*
 * Shows one selected fighter on the versus screen. SetChar maps indices 0 to 11 to an asset name
 * used as both the TextAsset and the image folder; any other index loads nothing. Each frame it
 * steps animation frame 0 and slides the fighter 4 units toward the centre: team 0 from -244 to a
 * stop at -122, drawn as is, and the other team from 244 to 122, drawn mirrored.
 */
using UnityEngine;

public class VSUser : MonoBehaviour {
	public float		m_fX;
	public int			m_iTeam;
	
	private AniMgr		m_pSelect = new AniMgr();
	// Use this for initialization
	private void Start () {
	}
	public void SetChar(int ichar, int iteam)
	{
		if (ichar == 0)	m_pSelect.AniLoad("billy", "billy");
		if (ichar == 1)	m_pSelect.AniLoad("devil", "devil");
		if (ichar == 2)	m_pSelect.AniLoad("ninja", "ninja");
		if (ichar == 3)	m_pSelect.AniLoad("gae", "gae");
		if (ichar == 4)	m_pSelect.AniLoad("bae", "bae");
		if (ichar == 5)	m_pSelect.AniLoad("toki", "toki");
		if (ichar == 6)	m_pSelect.AniLoad("moai", "moai");
		if (ichar == 7)	m_pSelect.AniLoad("roboto", "roboto");
		if (ichar == 8)	m_pSelect.AniLoad("iyori", "iyori");
		if (ichar == 9)	m_pSelect.AniLoad("supergario", "supergario");
		if (ichar == 10)m_pSelect.AniLoad("brlee", "brlee");
		if (ichar == 11)m_pSelect.AniLoad("garius", "garius");
		
		m_iTeam = iteam;
	
		if (iteam == 0)
			m_fX = -244;
		else
			m_fX = 244;
	}
	// Update is called once per frame
	private void Update ()
	{
		m_pSelect._Ani(0);
		if (m_iTeam == 0)
		{
			m_fX += 4;
			if (m_fX > -122)
				m_fX = -122;
			m_pSelect.DrawOriginal(m_fX, -34.0f, 1, renderer.material, transform);
		}
		else
		{
			m_fX -= 4;
			if (m_fX < 122)
				m_fX = 122;
			m_pSelect.DrawOriginal(m_fX, -34.0f, 2, renderer.material, transform);
		}
	}
}
