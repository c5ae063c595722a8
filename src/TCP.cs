/// <summary>
/// The network link. Nothing connects, so m_bConnect stays false and every fight is single play.
/// </summary>
public class TCP {
	public static readonly TCP Instance = new TCP();

	public bool m_bConnect = false;
}
