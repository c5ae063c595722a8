using UnityEngine;

/// <summary>
/// A gauge kept within 0..1, drawn as the bar's width.
/// </summary>
public class HP_bar : MonoBehaviour {
	public float		m_fHP;
	private float		m_fWidth;

	private void Start ()
	{
		m_fWidth = transform.localScale.x;
	}

	public void AddHP(float fHP)
	{
		m_fHP = System.Math.Clamp(m_fHP + fHP, 0.0f, 1.0f);
	}

	private void Update ()
	{
		Vector3 v = transform.localScale;
		v.x = m_fWidth * m_fHP;
		transform.localScale = v;
	}
}
