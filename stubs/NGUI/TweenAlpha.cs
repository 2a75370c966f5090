// Stand-in for NGUI's TweenAlpha: tweens the alpha of the UIWidget on the same object from
// `from` to `to` (see UITweener for the timing).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float mValue = 1f;	// used when there is no widget

	public float value
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			return (w != null) ? w.alpha : mValue;
		}
		set
		{
			mValue = value;
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.alpha = value;
		}
	}

	protected override void OnUpdate(float factor)
	{
		value = from + (to - from) * factor;
	}
}
