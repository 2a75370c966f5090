/*
 * Runs the stage-start screen: it shows the stage title sprite for AppManager's challenge stage,
 * plays a short BGM and keeps input blocked for the first second. When moveNextGame is called it
 * fades to black, fades the music out, clears its references and destroys all sounds, then loads
 * Opening or Game through the Load scene.
 */
using UnityEngine;
using System.Collections;

public class GameStartManager : MonoBehaviour {

	public GameObject goBtoomObj;
	public GameObject goMiddleObj;
	
	public GameObject goAllNotActive;
	
	[SerializeField]
	private GameObject goSceneFadeOut;
	
	public UISprite uisStageTitle;
	
	void Awake()
	{
		// 切り替えても情報を持って行けるようにする
		PPManager.instance.iChallengeStgNum = AppManager.instance.iChallengeStgNum;
		
		goAllNotActive.SetActive(true);
	}
	
	void Start () {
		AudioManager.instance._SetData("stageStart",enumSoundType.BGM, false, 0.3f, false);
		AudioManager.instance._SetData("start",enumSoundType.SE, false, 1f, false);
		AudioManager.instance._Play("stageStart");
		
		goSceneFadeOut.SetActive(true);
		goSceneFadeOut.GetComponent<TweenAlpha>().enabled = true;
		// Input is blocked from Awake until one second after Start.
		StartCoroutine("scSceneFadeOut");
		changeStageTitleSprite();
	}
	
	IEnumerator scSceneFadeOut() {
		yield return new WaitForSeconds(1f);
		goAllNotActive.SetActive(false);
	}
	
	void changeStageTitleSprite()
	{
		// Example: challenge stage 3 selects the sprite named "start_3".
		uisStageTitle.spriteName = "start_" + AppManager.instance.iChallengeStgNum.ToString();
	}
	
	public void moveNextGame() {
		
		// Blocks input again so the transition cannot be started twice.
		goAllNotActive.SetActive(true);
		AudioManager.instance._Play("start");
		StartCoroutine("scMoveNextGame");
	}
	
	IEnumerator scMoveTitleScene() {
		
		goSceneFadeOut = MyLib.MyMethod.setInstantiate("Common/BlackFadeIn");
		MyLib.MyMethod.setParrent(ref goSceneFadeOut, ref goBtoomObj);
		MyLib.MyMethod.setLocalPosition(ref goSceneFadeOut, Vector3.zero);
		MyLib.MyMethod.setLocalScale(ref goSceneFadeOut, Vector3.one);
		goSceneFadeOut.GetComponent<TweenAlpha>().enabled = true;
		
		// Fades the "title" sound; if no playing slot has that name, nothing fades.
		AudioManager.instance._StopEffect("title", 1f);
		yield return new WaitForSeconds(1f);
		
		releaseValiable();
		
		AudioManager.instance._ALLSoundDestroy();
		AppManager.instance.strLoadScene = "Title";
		AppManager.instance.setMoveScene("Load");
	}
	
	IEnumerator scMoveNextGame() {

		// The overlay goes under goBtoomObj; releaseValiable later clears these references, so
		// they must not be used after that.
		goSceneFadeOut = MyLib.MyMethod.setInstantiate("Common/BlackFadeIn");
		MyLib.MyMethod.setParrent(ref goSceneFadeOut, ref goBtoomObj);
		MyLib.MyMethod.setLocalPosition(ref goSceneFadeOut, Vector3.zero);
		MyLib.MyMethod.setLocalScale(ref goSceneFadeOut, Vector3.one);
		goSceneFadeOut.GetComponent<TweenAlpha>().enabled = true;
		
		AudioManager.instance._StopEffect("stageStart", 1f);
		yield return new WaitForSeconds(1f);
		
		releaseValiable();
		
		AudioManager.instance._ALLSoundDestroy();
		// Opening is chosen only when getPPFirstStart("Start") returns 0 and the challenge stage
		// is 1; otherwise saved data is wiped and Game is loaded.
		if( 0 == PPManager.instance.getPPFirstStart("Start") && 1 == AppManager.instance.iChallengeStgNum )
		{
			AppManager.instance.strLoadScene = "Opening";
		}
		else
		{
			// ゲームスタートされたんで保存してたデータを消す
			PlayerPrefs.DeleteAll();
			AppManager.instance.strLoadScene = "Game";
		}
		AppManager.instance.setMoveScene("Load");
	}
	
	/// <summary>
	/// Clears references to scene objects before the scene change.
	/// </summary>
	void releaseValiable()
	{
		goBtoomObj = null;
		goAllNotActive = null;
		
		goSceneFadeOut = null;
	}
}
