// Stand-in for NGUI's UILabel: a widget showing text, with the colour of its outline/shadow
// effect and its alignment.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] Color mEffectColor = new Color(0f, 0f, 0f, 1f);
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}

	public NGUIText.Alignment alignment
	{
		get { return mAlignment; }
		set { mAlignment = value; }
	}
}
