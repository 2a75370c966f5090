using UnityEngine;

/// <summary>
/// ゲームシーンの管理 "SceneManager" オブジェクトに付ける
/// シーン上のUI参照を持ち、Awakeで挑戦ステージのクラス（Stg6など）を付ける
/// </summary>
public class GameManager : MonoBehaviour
{
	// 会話ウィンドウのオブジェクト
	[System.Serializable]
	public class TalkObjClass
	{
		public GameObject	goParrent;			// 会話ウィンドウの親
		public GameObject	goTap;				// タップ（送り）ボタン
		public GameObject	goFullLabel;		// 本文ラベル
		public UILabel		uilFullLabel;		// 本文ラベルのUILabel
		public GameObject	goTalkCharaText;	// 話者名ラベル
		public GameObject	goWindow;			// ウィンドウ枠
	}
	public TalkObjClass C_TalkObj = new TalkObjClass();

	public GameObject	goMask;					// 入力ブロック（"Mask"）
	public GameObject	goPowerGauge;			// 体力ゲージ（表示用）
	public GameObject	goPowerGaugeHide;		// 体力ゲージ（保存用）
	public GameObject	goSerchMode;			// 探索モードUI
	public GameObject	goSearchFrame;			// 探索モード枠
	public GameObject	goTalkMenu;				// 会話メニュー
	public GameObject	goBatuButton;			// 拡大表示のバツボタン
	public GameObject	goZmItemBg;				// 拡大表示の背景
	public GameObject	goZmFileLabelDetail;	// 拡大表示の説明ラベル
	public GameObject	goAdPanel;				// 広告パネル
	public GameObject	goSepiaMask;			// 回想用セピア
	public GameObject	goSepiaMask2;
	public GameObject	goMarker;				// タップマーカー（"Circle"）
	public GameObject	TyperManager;			// 文字送り（TypingText）
	public GameObject	goThinkButton;			// 推理ボタン
	public GameObject	goThinkTitleText;		// 推理ボタンの文字
	public bool			bSaibanPart = false;	// 裁判パート中

	void Awake()
	{
		// 挑戦ステージのクラスを付ける（無いステージは何もしない）
		System.Type tStg = System.Type.GetType("Stg" + AppManager.instance.iChallengeStgNum);
		if( tStg != null )	gameObject.AddComponent(tStg);
	}
}
