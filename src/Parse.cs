/// <summary>
/// Reads values out of the packed resource files.
/// </summary>
public class Parse {
	public static readonly Parse Instance = new Parse();

	// signed 16-bit little-endian
	public short GetShort(byte[] pData, int offset)
	{
		return (short)(pData[offset] | pData[offset + 1] << 8);
	}
}
