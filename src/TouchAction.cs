/*
 * On a click, moves GameManager's shared marker to the touched world point, finding "Circle" for
 * it on first use. Touches with y from -37 to 0 snap to y 0, lower ones are ignored, and only
 * touches above 0 also disable the "Bg01" and "Trigger" colliders.
 */
using UnityEngine;


public class TouchAction : MonoBehaviour {
	private GameManager GC_GameManager;
	private GameObject goWrongCheackBg;
    /// <summary>
    /// Startメソッド
    /// </summary>
    void Start()
    {
        this.GC_GameManager = GameObject.Find("SceneManager").GetComponent<GameManager>();
    }
	
	private void OnClick() {
		if (GC_GameManager.goMarker == null) {
			GC_GameManager.goMarker = GameObject.Find("Circle");
			GC_GameManager.goMarker.GetComponent<UISprite>().enabled = true;
		}
		Vector2 tVec = UICamera.lastTouchPosition;
		Vector2 tVec2 = (Vector2)UICamera.currentCamera.ScreenToWorldPoint(tVec);
		
		// A touch at y -20 puts the marker at y 0, while a touch at -50 moves nothing.
		if (tVec2.y <= 0.0f && tVec2.y >= -37.0f) {
			GC_GameManager.goMarker.transform.position = new Vector3(tVec2.x, 0.0f, this.transform.position.z);
			return;
		} else if (tVec2.y <= 0.0f){
			return;
		} else {
			GC_GameManager.goMarker.transform.position = new Vector3(tVec2.x, tVec2.y, this.transform.position.z);
		}
		
		if (goWrongCheackBg == null) {
			goWrongCheackBg = GameObject.Find("Bg01");
		}
		goWrongCheackBg.GetComponent<BoxCollider>().enabled = false;
		GameObject.Find("Trigger").GetComponent<BoxCollider>().enabled = false;
	}
}
