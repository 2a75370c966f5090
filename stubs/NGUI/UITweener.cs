// Stand-in for NGUI's UITweener: the base of the tweens. While enabled it moves its factor from 0
// to 1 over duration seconds of game time, applies it, and switches itself off at the end (NGUI's
// "Once" style). ResetToBeginning puts it back to the start.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float mFactor = 0f;

	public void ResetToBeginning()
	{
		mFactor = 0f;
		OnUpdate(mFactor);
	}

	protected void Update()
	{
		mFactor += (duration > 0f) ? Time.deltaTime / duration : 1f;
		if (mFactor >= 1f)
		{
			mFactor = 1f;
			OnUpdate(mFactor);
			enabled = false;
		}
		else
		{
			OnUpdate(mFactor);
		}
	}

	// factor 0 = start, 1 = end
	protected abstract void OnUpdate(float factor);
}
