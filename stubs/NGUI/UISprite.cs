// Stand-in for NGUI's UISprite: a widget showing one sprite of an atlas by name, optionally
// filled only in part (fillAmount, kept within 0..1 as NGUI does).
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = (value < 0f) ? 0f : (value > 1f) ? 1f : value; }
	}
}
