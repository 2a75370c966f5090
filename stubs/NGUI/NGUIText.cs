// Stand-in for NGUI's NGUIText: only its Alignment enum, used by UILabel.alignment.
public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
	}
}
