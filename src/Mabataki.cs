/*
 * Pauses a sprite animation at intervals: Update adds frame time and, once it passes a limit taken
 * from this object's sprite name, starts WaitForIt, which zeroes the timer and disables the
 * animation for 14 to 15 seconds.
 */
using UnityEngine;
using System.Collections;


public class Mabataki : MonoBehaviour {
	
	public GameObject goNicsEye;
	public UISpriteAnimation uisaNicsEye;
	public UISprite uisMe2;
	float fBlinkTime = 0;
	float fClearBlinkTime = 0.6f;
	int MabatakiCount = 0;
	/// <summary>
	/// Startメソッド
	/// </summary>
	void Start()
	{
		this.uisMe2 = GetComponent<UISprite>();
	}
	
	/// <summary>
	/// Updateメソッド
	/// </summary>
	void Update()
	{
		if (goNicsEye) {
			this.fBlinkTime += Time.deltaTime;
			if (uisMe2.spriteName.Contains("2") || uisMe2.spriteName.Contains("3")) {
				fClearBlinkTime = 12;
			} else {
				fClearBlinkTime = 0.9f;
			}
			if (fClearBlinkTime < fBlinkTime) {
				// The coroutine zeroes the timer before it first yields, so only one coroutine
				// starts each time the limit is crossed.
				StartCoroutine("WaitForIt", uisaNicsEye);
			}
		}
	}
	
	private IEnumerator WaitForIt(UISpriteAnimation uisaTarget)
	{
		if (!uisaTarget) {
			yield break;
		}
		fBlinkTime = 0;
		uisaTarget.enabled = false;
		float rundum = Random.Range(14.0f, 15.0f);
		Debug.Log("rundum1:");
		yield return new WaitForSeconds(rundum);
		Debug.Log("rundum2:");
		if (!uisaTarget) {
			yield break;
		}
		
		uisaTarget.enabled = true;
	}
}
