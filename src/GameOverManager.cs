/*
 * Runs the game-over scene: it plays a sad BGM, fades in from black, and on the title button fades
 * the music and screen out, destroys all sounds and resets saved data before loading the title
 * through the Load scene. The clear count and challenge stage are copied out before PlayerPrefs is
 * wiped and written back after it.
 */
using UnityEngine;
using System.Collections;

public class GameOverManager : MonoBehaviour {

	public GameObject goMiddleObj;
	GameObject goSceneFadeOut;
	
	public GameObject goAllNotActive;
	
	private bool bBtnActFlg = true;
	private float fBtnWait = 0.21f;
	
	public string sTitleSceneName = "*************";
	
	
	void Start () {
		// Both sounds are registered before the BGM plays; a name that is already registered keeps
		// its earlier settings.
		AudioManager.instance._SetData("kanasimi",enumSoundType.BGM, false, 0.3f, true);
		AudioManager.instance._SetData("start",enumSoundType.SE, false, 1f, false);
		AudioManager.instance._Play("kanasimi");
	}
	
	void Awake()
	{
		goSceneFadeOut = MyLib.MyMethod.setInstantiate("Common/BlackFadeOut");
		MyLib.MyMethod.setParrent(ref goSceneFadeOut, ref goMiddleObj);
		MyLib.MyMethod.setLocalPosition(ref goSceneFadeOut, Vector3.zero);
		MyLib.MyMethod.setLocalScale(ref goSceneFadeOut, Vector3.one);
		goSceneFadeOut.GetComponent<TweenAlpha>().enabled = true;
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 0.8f;
		
		goAllNotActive.SetActive(true);
		StartCoroutine("scGoAllNotActiveFalse");
	}
	
	public void moveTitleScene() {
		
		// The flag keeps repeated presses from starting btnActOn more than once.
		if( bBtnActFlg )
		{
			bBtnActFlg = false;
			AudioManager.instance._Play("start");
			StartCoroutine("btnActOn");
		}
	}
	
	
	IEnumerator btnActOn(){
		
		// The 0.21-second wait lets the button sound start before the fade begins.
		yield return new WaitForSeconds(fBtnWait);
		
		goSceneFadeOut = MyLib.MyMethod.setInstantiate("Common/BlackFadeIn");
		MyLib.MyMethod.setParrent(ref goSceneFadeOut, ref goMiddleObj);
		MyLib.MyMethod.setLocalPosition(ref goSceneFadeOut, Vector3.zero);
		MyLib.MyMethod.setLocalScale(ref goSceneFadeOut, Vector3.one);
		goSceneFadeOut.GetComponent<TweenAlpha>().enabled = true;
		
		// The 1-second fade-out of the BGM runs alongside the 1-second wait below.
		AudioManager.instance._StopEffect("kanasimi", 1f);
		yield return new WaitForSeconds(1f);
		
		AudioManager.instance._ALLSoundDestroy();
		
		// Example: a challenge stage of 12 is saved as 9.
		if(9 < AppManager.instance.iChallengeStgNum)
		{
			AppManager.instance.iChallengeStgNum = 9;
		}
		
		// Keeps the clear count in AppManager so it survives PlayerPrefs.DeleteAll and can be
		// written back.
		AppManager.instance.iClearStgNumber = PPManager.instance.iClearStgNum;
		PlayerPrefs.DeleteAll();
		PPManager.instance.setPP("ClearStgNum", AppManager.instance.iClearStgNumber);
		
		// A challenge stage of 0 is not saved again after the wipe.
		if( AppManager.instance.iChallengeStgNum != 0 )
			PPManager.instance.setPP("ChallengeStgNum", AppManager.instance.iChallengeStgNum);
		
		
		AppManager.instance.strLoadScene = "Title";
		AppManager.instance.setMoveScene("Load");
				
		bBtnActFlg = true;
	}
	
	IEnumerator scGoAllNotActiveFalse() {
		yield return new WaitForSeconds(0.8f);
		goAllNotActive.SetActive(false);
	}
}
