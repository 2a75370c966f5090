/*
 * Types strMessageText into the talk window's label, one character each time fIntervalQ seconds
 * pass, and shows "@" as a line break. Setting strMessageText starts a message. The speed and
 * stage-end flags hide the tap indicator while typing. When the text is done, the state resets and
 * strMessageText is emptied, which stops all work until the next message.
 */
using UnityEngine;

public class TypingText : MonoBehaviour
{
	private float fSumTimeQ = 0.0f;
	public float fIntervalQ = 0.0f;											// 文字送りのインターバル
	private int iTextQLen = 0;												// 文字列上の表示位置
	public string strMessageText;											// Labelに表示するテキスト
	public string strViewText;												// Labelに表示するテキストViewバッファ
	public bool bAnimeStart = false;										// 文字送り始める処理は
	public bool bAnimeStatusFirstLoad = true;								// 初ロードのセリフだった場合
	public bool bAnimeStatus = false;										// 文字送りの処理状態
	public bool bLowSpeed = false;											// 文字送りを遅くしたい時
	public bool bHighSpeed = false;											// 文字送りを早くしたい時
	public bool bNormalSpeed = false;										// 文字送りを遅から早にもどした時
	public bool bStgEnd = false;
	private GameManager GC_GameManager;


    /// <summary>
    /// Startメソッド
    /// </summary>
    void Start()
    {
        this.GC_GameManager = GameObject.Find("SceneManager").GetComponent<GameManager>();
    }
	/// <summary>
	/// Updateメソッド
	/// </summary>
	void Update()
	{
		this.textshow();
	}

	/// <summary>
	/// テキストを表示
	/// </summary>
	public void textshow()
	{
        //テキストがない場合は処理をしなくてよい
        if (this.strMessageText == string.Empty)
			return;
		
		this.bAnimeStart = true;										// TRUEならば文字送りを始める
		

        //ウィンドウ破棄されてるなら処理をしなくてよい
		if (GC_GameManager.C_TalkObj.goParrent == null) {
			// While the window's parent is gone, the timer does not advance and iTextQLen is kept,
			// so typing resumes where it stopped.
			return;
		}
		this.fSumTimeQ += Time.deltaTime;
		
		if(this.bLowSpeed || this.bHighSpeed || this.bNormalSpeed || this.bStgEnd)
		{
			GC_GameManager.C_TalkObj.goTap.SetActive(false);
		}
		else if (!GC_GameManager.C_TalkObj.goTap.activeSelf) {
			GC_GameManager.C_TalkObj.goTap.SetActive(true);
		}
		// テキスト表示条件が揃ったのでテキストを逐次表示していく
		if (this.bAnimeStart && this.fSumTimeQ > this.fIntervalQ) {
			// With fIntervalQ at 0.05, a character is added on the first frame after more than
			// 0.05 s has built up, because the timer resets to zero after each character.
			if (this.strMessageText.Length > this.iTextQLen) {

				//改行文字があった場合
				if (this.strMessageText.Substring(this.iTextQLen,1) == "@")
				{
					this.strViewText += "\n";
				}
				else
				{
					this.strViewText += this.strMessageText.Substring(this.iTextQLen,1);
				}
				
				GC_GameManager.C_TalkObj.uilFullLabel.text = this.strViewText;
				
				// 表示位置を次の文字へ
				this.iTextQLen++;
				this.fSumTimeQ = 0;
				this.bAnimeStatus = true;
			}
			else
			{
				// After typing, the indicator is turned back on here only if a speed flag was set
				// and bStgEnd is false. Otherwise it keeps the state set above.
				if ((this.bLowSpeed || this.bHighSpeed || this.bNormalSpeed) && !this.bStgEnd)
				{
					GC_GameManager.C_TalkObj.goTap.SetActive(true);
				}
				
				GC_GameManager.C_TalkObj.uilFullLabel.height = -38;
				this.strMessageText = string.Empty;
				this.strViewText = string.Empty;
				this.iTextQLen = 0;
				this.bAnimeStatus = false;
				// bStgEnd is not cleared here, unlike the speed flags.
				this.bAnimeStatusFirstLoad = false;
				this.bLowSpeed = false;
				this.bHighSpeed = false;
				this.bNormalSpeed = false;
			}
		}
	}
}
