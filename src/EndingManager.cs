/*
 * Runs the ending scene: on load it fades the screen in from black and blocks input briefly, and
 * the title button plays a sound, fades to black and asks AppManager to load the title through the
 * Load scene. A flag keeps repeated presses from starting the transition more than once.
 */
using UnityEngine;
using System.Collections;

public class EndingManager : MonoBehaviour {

	public GameObject goMiddleObj;
	GameObject goSceneFadeOut;

	GameObject goSceneFadeIn;
	
	public GameObject goReviewPopUp;
	public GameObject goAllNotActive;
	public BtnMng BgBtnMng;
	
	bool bBtnActFlg = true;

	public string sTitleSceneName = "*************";
	
	
	void Awake()
	{
		goSceneFadeOut = MyLib.MyMethod.setInstantiate("Common/BlackFadeOut");
		// The overlay is parented under goMiddleObj at zero offset and unit scale so it covers
		// that UI layer; the TweenAlpha runs for 4 seconds.
		MyLib.MyMethod.setParrent(ref goSceneFadeOut, ref goMiddleObj);
		MyLib.MyMethod.setLocalPosition(ref goSceneFadeOut, Vector3.zero);
		MyLib.MyMethod.setLocalScale(ref goSceneFadeOut, Vector3.one);
		goSceneFadeOut.GetComponent<TweenAlpha>().enabled = true;
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 4f;
		
		goAllNotActive.SetActive(true);
		// goAllNotActive stays active for the first 0.8 seconds.
		StartCoroutine("scGoAllNotActiveFalse");
	}
	
	
	// Use this for initialization
	void Start () {
		// Registered here because _Play needs the name in AudioManager's table first; a name that
		// is already registered keeps its earlier settings.
		AudioManager.instance._SetData("button", enumSoundType.SE, false, 1, false);		
	}
	

	public void moveTitleScene() {
		
		// bBtnActFlg turns false on the first press and back to true only when btnActOn finishes,
		// so presses in between are ignored.
		if( bBtnActFlg )
		{
			AudioManager.instance._Play("button");
			bBtnActFlg = false;
		
			StartCoroutine("btnActOn");
		}
	}
	
	public void setBgMethod()
	{
		// Puts the name of moveTitleScene into BgBtnMng and shows the popup.
		BgBtnMng.strFuncName = "moveTitleScene";
		goReviewPopUp.SetActive(true);
	}
	
	IEnumerator btnActOn(){
		
		// Only a saved clear count of exactly 8 is raised to 9; other values are left as they are.
		if( PPManager.instance.iClearStgNum == 8 )
		{
			PPManager.instance.setPP("ClearStgNum", PPManager.instance.iClearStgNum + 1 );
		}
		
		goSceneFadeIn = MyLib.MyMethod.setInstantiate("Common/BlackFadeIn");
		MyLib.MyMethod.setParrent(ref goSceneFadeIn, ref goMiddleObj);
		MyLib.MyMethod.setLocalPosition(ref goSceneFadeIn, Vector3.zero);
		MyLib.MyMethod.setLocalScale(ref goSceneFadeIn, Vector3.one);
		goSceneFadeIn.GetComponent<TweenAlpha>().enabled = true;
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.5f;

		// Waits 3 seconds, so the 3.5-second fade is still running when the scene change is
		// requested.
		yield return new WaitForSeconds(3f);
		AppManager.instance.strLoadScene = "Title";
		AppManager.instance.setMoveScene("Load");
		
		bBtnActFlg = true;
	}
	
	IEnumerator scGoAllNotActiveFalse() {
		yield return new WaitForSeconds(0.8f);
		goAllNotActive.SetActive(false);
	}
	
	public void destroyPopUp()
	{
		goReviewPopUp.SetActive(false);
	}
}
