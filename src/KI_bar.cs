/// <summary>
/// The KI gauge: drawn as HP_bar is, but starts empty and fills by AddKI.
/// </summary>
public class KI_bar : HP_bar {

	public void AddKI(float fKI)
	{
		AddHP(fKI);
	}

	public float GetKI()
	{
		return m_fHP;
	}
}
