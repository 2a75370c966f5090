// Stand-in for NGUI's UIWidget: the base of every drawn UI element. It keeps the draw depth, the
// tint colour (alpha is its a) and the height; nothing is drawn here.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = new Color(1f, 1f, 1f, 1f);
	[SerializeField] int mDepth = 0;
	[SerializeField] int mHeight = 100;

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	// NGUI keeps a widget at least 2 pixels high.
	public int height
	{
		get { return mHeight; }
		set { mHeight = (value < 2) ? 2 : value; }
	}
}
