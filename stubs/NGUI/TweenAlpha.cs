// Stand-in for NGUI's TweenAlpha: tweens the alpha of the UIWidget on the same object from
// `from` to `to` (see UITweener for the timing).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = from + (to - from) * factor;
	}
}
