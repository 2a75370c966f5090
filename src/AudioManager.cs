/*
 * Keeps one audio host object alive across scene loads, holding a fixed table of 36 slots that
 * each pair a name and type with its own AudioSource loaded from Resources under Audio/. Callers
 * register a sound with _SetData and then play, fade, stop or destroy it by name, by type or all
 * at once; the underscore methods only forward to private workers. One coroutine field runs at
 * most one fade at a time. Its slot index and saved volume let stop and destroy calls cancel that
 * fade first. Registration must come after Awake, which allocates the slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Singletonによるゲーム内の音（BGM、SE）を再生するスクリプト ※最初にロードされるやつにつける [Init]
public class AudioManager : MonoBehaviour
{
	
#region member
	/// <summary>
	/// Slot count for the table; it also serves as the "no slot" value of
	/// st_IECoroutineControlINDEX, since valid indices run 0 to 35.
	/// </summary>
	private const int MAX_SOUND = 36;
	// コルーチンで使用するのに1つしか作成しない
	IEnumerator IE_Coroutine;
	
	// コルーチンで別の音を鳴らす処理をさせない為
	int st_IECoroutineControlINDEX = MAX_SOUND;

	// フェードアウト中の音の元の音量（中断したら戻す）、フェードアウト中でなければ -1
	float st_IEStopVolume = -1f;
	
	/// <summary>
	/// One table entry. A slot is free exactly when ASource is null, which is the test SetSoundData
	/// uses to pick a slot and RefreshAudioSource restores on destroy.
	/// </summary>
	class SoundClass
	{
	// 素材のタイプ名（UI、Actor、Stageなど Soundの列挙体を参照する）
	public enumSoundType enSoundType;	  
	// 素材名
	public string SoundName; 			  
	// 音素材を再生するのにコンポーネント必要 
	public AudioSource ASource; 		  
	// 音素材コントロールをパーツ毎に行うかの判定（Trueで行う :音素材のパーツ毎にコントロール）
	public bool NotBatchControl;		
	
		public SoundClass()
		{
			enSoundType = enumSoundType.NoType;
			SoundName = null;
			ASource = null;
			NotBatchControl = false;
		}
	}
	// SoundDataクラス構造体を作成
	SoundClass[] C_SoundClass = new SoundClass[MAX_SOUND];

	/// <summary>
	/// Set by the first Awake only; every caller reaches the manager through instance, so calls
	/// made before that Awake see null.
	/// </summary>
	static AudioManager AudioManagerInstance = null;
#endregion
	
	
#region 'access'
	public static AudioManager instance
	{
		get {
			return AudioManagerInstance;
		}
	}
#endregion

    /// <summary>
    /// A second AudioManager from a later scene destroys its own GameObject and returns before
    /// touching the table, so the first instance's slots and sounds survive.
    /// </summary>
    void Awake()
    {
    // すでに 本クラスのシングルトンインスタンスが保存されていたら （挙動：本クラスのインスタンスをシングルトンに別途保存している = シングルトンから本クラスにアクセスできる状態）
    if(AudioManagerInstance != null)
    {
        // 自分自身を破壊
    	Destroy(gameObject);
    	return ;
    }

    // このゲームオブジェクトを『状態を引き継いで次シーンに遷移させる』ゲームオブジェクト列として他、登録
    DontDestroyOnLoad(gameObject);

    // 本クラスのインスタンスを、シングルトンインスタンスとして記憶させる
    AudioManagerInstance = this;
    
    // 指定回数分素材データクラスをnewしてる
	for(int ii = 0; ii < MAX_SOUND; ii++)
		C_SoundClass[ii] = new SoundClass();
	}

	// ゲーム終了時
	void OnApplicationQuit()
	{
	// 素材データ全て削除
		_Destroy(true);

	// クラスのnewを破棄
	for(int ii = 0; ii < MAX_SOUND; ii++)
		C_SoundClass[ii] = null;
	}
	
#region 'public'	
	/*	使い方
		ゲーム終了処理前に呼び出す*/
	public void _ALLSoundStop()
	{
		// Non-forced stop of everything, so slots registered with BatchControl true keep playing.
		_Stop(true);
	}
	
	/*	使い方
		ゲーム終了処理前に呼び出す*/
	public void _ALLSoundDestroy()
	{
		// Non-forced destroy: slots registered with BatchControl true keep their AudioSource.
		_Destroy(true);
	}

	/*	使い方
		AddComponent及びPlayActionに必要なデータと音を生成する場合に使用※ゲームの最初に行っておいてください*/
	public void _SetData(string SoundName, enumSoundType enumSelectSoundType = enumSoundType.NoType, 
							bool BatchControl = false, float AuVolume = 1, bool LoopFlg = true)
	{
		SetSoundData(SoundName, enumSelectSoundType, BatchControl, AuVolume, LoopFlg);
	}

	public void _ChgLoopFlg(string SoundName, bool bLoopFlg)
	{
		ChgSELoopFlg(SoundName, bLoopFlg);
	}
	
	/*	使い方
        _SetData関数で設置したAudioclipと、素材名でAddComponentして、生成した素材を再生する*/
	public void _Play(string SoundName)
	{
		PlaySound(SoundName);
	}

	public void _PlayVolume(string SoundName, float fMinVol, float fMaxVol, float fTime, bool bPause = false)
	{
		PlaySoundVolume(SoundName, fMinVol, fMaxVol, fTime, bPause);
	}
	
	/*	使い方
		指定した素材を停止させる場合*/
	public void _Stop(params string[] SoundName)
	{
		StopSound(SoundName);
	}

	public void _Stop(enumSoundType enumSelectSoundType, bool ForcedProcessFlg = false)
	{
		// An empty name array makes StopSound take its type branch; ForcedProcessFlg is passed but
		// only the all-sounds branch reads it.
		string[] SoundName = new string[0];
		StopSound(SoundName, enumSelectSoundType, ForcedProcessFlg);
	}

	public void _Stop(bool ForcedProcessFlg = false)
	{
		// Empty names plus NoType selects the stop-everything branch.
		string[] SoundName = new string[0];
		StopSound(SoundName, enumSoundType.NoType, ForcedProcessFlg);
	}

	/// <summary>
	/// Fades the named sound to silence over StopTime seconds, then stops it and restores its
	/// volume.
	/// </summary>
	public void _StopEffect(string SoundName, float StopTime)
	{
		StopSoundEffect(SoundName, StopTime);
	}

	/*	使い方
		素材データをゲーム内で使用しない場合、Destroyする（データをクリアする)	*/
	public void _Destroy(params string[] SoundName)
	{
		DestroySound(SoundName);
	}

	public void _Destroy(enumSoundType enumSelectSoundType, bool ForcedProcessFlg = false)
	{
		// Empty names route DestroySound to its type branch.
		string[] SoundName = new string[0];
		DestroySound(SoundName, enumSelectSoundType, ForcedProcessFlg);
	}

	public void _Destroy(bool ForcedProcessFlg = false)
	{
		// Empty names plus NoType selects the destroy-everything branch.
		string[] SoundName = new string[0];
		DestroySound(SoundName, enumSoundType.NoType, ForcedProcessFlg);
	}

    /// <summary>
    /// Gives the whole clip length in seconds, whatever the playback position; 0 when no loaded
    /// slot has that name.
    /// </summary>
    public float _ReturnSoundLength(string SoundName)
    {
    	return ReturnSoundLength(SoundName);
    }

    public float _ReturnSoundVolume(string SoundName)
    {
    	return ReturnSoundVolume(SoundName);
    }
#endregion	
	
#region 'private'
	AudioClip AudioClipLoadRetrun(string SoundName)
	{
		// Resources.Load looks under a Resources folder, so "button" loads Resources/Audio/button;
		// a missing asset gives a null clip.
		var strPath = "Audio/" + SoundName;

    	// AudioClipをロード
        AudioClip AoClp = Resources.Load(strPath) as AudioClip;
		
		return AoClp;
	}
	
	/*	使い方
        AddComponent使用前にSoundClipとボリュームを設置する	*/
	void SetSoundData(string SoundName, enumSoundType enumSelectSoundType, bool BatchControl, 
							float AuVolume, bool LoopFlg)
	{
		// Registering a name that is already in the table does nothing, so earlier volume, loop
		// and type settings stay in force.
		for(int ii = 0; ii < MAX_SOUND; ii++)
		{
			// 既に素材名で設置されていた場合は、関数を抜ける
			if(SoundName == C_SoundClass[ii].SoundName)
				return;
		}
		
		// 素材名、音量、ループ、再生するオブジェクトがnullだった場合
		for(int ii = 0; ii < MAX_SOUND; ii++)
		{
			// Takes the first free slot; when all 36 are taken the call returns without
			// registering anything.
			if(null == C_SoundClass[ii].ASource)
			{
			// 素材名を貰ってきた素材名で指定する
			C_SoundClass[ii].SoundName = SoundName;
			
			// 音素材コントロールをパーツ毎に行うかを貰ってきた判定で指定する
			C_SoundClass[ii].NotBatchControl = BatchControl;
			
			// 素材タイプを貰ってきた素材名で指定する
			C_SoundClass[ii].enSoundType = enumSelectSoundType;
			
			// Each sound gets its own AudioSource on this object, so sounds can overlap and be
			// controlled one by one.
			C_SoundClass[ii].ASource = gameObject.AddComponent<AudioSource>();

			C_SoundClass[ii].ASource.Stop();				// 素材安定化のため再生を停止
			// The clip may be null here; PlaySound and the other lookups then skip this slot while
			// it still occupies the table.
			C_SoundClass[ii].ASource.clip = AudioClipLoadRetrun(SoundName);	// 素材にclipを設置
			C_SoundClass[ii].ASource.volume = AuVolume;		// 素材にボリュームを設置
			
			// ループフラグを貰ってきたフラグで指定
			C_SoundClass[ii].ASource.loop = LoopFlg;

			return;
			}
		}
	}
	
	void ChgSELoopFlg(string SoundName, bool bLoopFlg)
	{
		Debug.Log("ChgSELoopFlg => "+SoundName);
		// Unlike the other lookups this does not stop at the first match and does not check for a
		// loaded clip.
		for(int ii = 0; ii < MAX_SOUND; ii++)
		{
			if(SoundName == C_SoundClass[ii].SoundName)
			{
				Debug.Log("SoundName => "+SoundName);
				Debug.Log("C_SoundClass[ Index ].SoundName => "+C_SoundClass[ii].SoundName);
				C_SoundClass[ii].ASource.loop = bLoopFlg;
			}
		}
	}
	
	/*	使い方
		素材名で指定された素材をComponentで生成し、再生する
		※SetSoundData関数で『素材名』と『音量、SE、BGMフラグ』を指定している事が前提*/
	void PlaySound(string SoundName)
	{
		// 引数で指定したデータの提供
		for(int ii = 0; ii < MAX_SOUND; ii++)
		{
			// 素材名が同じ場合
			if(SoundName == C_SoundClass[ii].SoundName && null != C_SoundClass[ii].ASource.clip)
			{
				// Stopping before Play makes a repeated call restart the sound from its beginning
				// rather than keep playing.
				C_SoundClass[ ii ].ASource.Stop();
				C_SoundClass[ ii ].ASource.Play();

				return;
			}
		}
	}

	/// <summary>
	/// Starts the named sound and ramps its volume to fMaxVol over fTime seconds, replacing any
	/// fade already running on any slot.
	/// </summary>
	void PlaySoundVolume(string SoundName, float fMinVol, float fMaxVol, float fTime, bool bPause)
	{
		for(int ii = 0; ii < MAX_SOUND; ii++)
		{
			if(SoundName == C_SoundClass[ii].SoundName && null != C_SoundClass[ii].ASource.clip)
			{
				// 実行中のコルーチンをstopする
				StopIE_Coroutine();

				// 破棄した後に生成されたコルーチン格納領域にコルーチンを生成する
				IE_Coroutine = IE_PlaySoundVolume(ii, fMinVol, fMaxVol, fTime, bPause);
				
				// 現在実行中の要素番号を保持する
				st_IECoroutineControlINDEX = ii;
				
				// 生成したコルーチン格納領域1つのコルーチンを開始する
				StartCoroutine(IE_Coroutine);
				// Only the first slot with the name is faded.
				break;
			}
		}
	}

	/// <summary>
	/// With bPause true the ramp starts from the slot's current volume instead of fMinVol. Example:
	/// start 0.2, fMaxVol 1, fTime 2; after 1 second the volume is 0.2 + 1 × 0.8 / 2 = 0.6.
	/// </summary>
	IEnumerator IE_PlaySoundVolume(int Index, float fMinVol, float fMaxVol, float fTime, bool bPause)
	{
		// 音量の指定(最小音量からのフェードインとなっているので)されている音量の停止		
		C_SoundClass[Index].ASource.Stop();
		
		if(false == bPause)
			C_SoundClass[Index].ASource.volume = fMinVol;

		// 指定されている音量を再生
		C_SoundClass[Index].ASource.Play();
		
		float fTimer = 0f;

		float fStartVol = C_SoundClass[Index].ASource.volume;
		float fDiffVol = fMaxVol - fStartVol;
		
		while(true)
		{
			// Unscaled by anything but Time.deltaTime, so the ramp pauses while the time scale is
			// 0.
			fTimer += Time.deltaTime;
			
		// 指定された時間が経過した場合
			if(fTime <= fTimer)
			{
			// 指定されていた音量を再生
				C_SoundClass[Index].ASource.volume = fMaxVol;
				// Once fTimer reaches fTime the exact target is set; with fTime 0 or less this
				// happens on the first frame, so the division below never sees 0.
				yield return 0;
				break;
			}

		// 音量制御
			C_SoundClass[Index].ASource.volume = fStartVol + fTimer * fDiffVol / fTime;
	
			yield return 0;
		}
	}

	/* 1.SoundNameが指定されていたら
					指定した音素材を一つのみ破棄する
			 2.SoundNameが指定されていない場合
					TypeNameが指定されていたら
							指定したTypeNameの音素材を破棄する
				   TypeNameが指定されていなかったら
							全音素材を破棄する
			 3.1.2時に、ForcedProcessFlgがFalse（相違を破棄する）場合
					Trueが設置されている場合は破棄しない */

	// 素材の残り時間を返す
	float ReturnSoundLength(string SoundName)
	{
		// 音の名前が指定されていて0でない場合
		if(0 != SoundName.Length)
		{
			// Only slots with an AudioSource and a loaded clip are searched; an empty name skips
			// the search and returns 0.
			for(int ii = 0; ii < MAX_SOUND; ii++)
			{
		// 再生中じゃない音は処理しない
				if(null != C_SoundClass[ii].ASource && null != C_SoundClass[ii].ASource.clip)
				{
			// 	指定された素材名と同じ場合
					if(SoundName == C_SoundClass[ii].SoundName)
					{
						return C_SoundClass[ii].ASource.clip.length;
					}
				}
			}
		}
		
		// 何も返せなかった場合は、0を返す
		return 0;
	}

	// 素材が1Secで鳴らす音量を返す
	float ReturnSoundVolume(string SoundName)
	{
		// 音の名前が指定されていて0でない場合
		if(0 != SoundName.Length)
		{
			// Returns the AudioSource volume (0 to 1) of the first loaded slot with the name, or 0
			// when none matches.
			for(int ii = 0; ii < MAX_SOUND; ii++)
			{
		// 再生中じゃない音は処理しない
				if(null != C_SoundClass[ii].ASource && null != C_SoundClass[ii].ASource.clip)
				{
			// 	指定された素材名と同じ場合
					if(SoundName == C_SoundClass[ii].SoundName)
					{
						return C_SoundClass[ii].ASource.volume;
					}
				}
			}
		}
		
		// 何も返せなかった場合は、0を返す
		return 0;
	}
	
	/*	使い方
		上の説明を参照してください */
	void StopSound(string[] SoundName, 
					enumSoundType enumSelectSoundType = enumSoundType.NoType, 
					bool ForcedProcessFlg = false)
	{
	// 素材名で指定されていた場合
		if(0 != SoundName.Length)
		{
			// Each given name is checked against every slot, so names that match no slot are
			// ignored.
			for(int kk = 0; kk < SoundName.Length; kk++)
			{
				for(int ii = 0; ii < MAX_SOUND; ii++)
				{
			// 再生中じゃない音は処理しない
					if(null != C_SoundClass[ii].ASource && null != C_SoundClass[ii].ASource.clip)
					{
					// すでに、設置された素材名とコンポーネント構造体化した素材名と同じ場合＝対象であった場合
						if(SoundName[kk] == C_SoundClass[ii].SoundName)
						{
							// A fade running on this slot is cancelled first so it cannot restart
							// or change the volume after the stop.
							if(ii == st_IECoroutineControlINDEX)
								StopIE_Coroutine();
								
							C_SoundClass[ii].ASource.Stop();
						}
					}
				}
			}
		}
	// TypeNameで指定されていた場合
		else if(enumSoundType.NoType != enumSelectSoundType)
		{
			// The fade is cancelled only when its slot has the requested type; an index of
			// MAX_SOUND means no fade is tracked.
			if(MAX_SOUND > st_IECoroutineControlINDEX)
			{
				// フェードインフェードアウト用を止める
				if(enumSelectSoundType == C_SoundClass[st_IECoroutineControlINDEX].enSoundType)
					StopIE_Coroutine();
			}

		// 指定タイプ次第で再生中の音をストップにする
			for(int ii = 0; ii < MAX_SOUND; ii++)
			{
					if(null != C_SoundClass[ii].ASource)
					{
						if(enumSelectSoundType == C_SoundClass[ii].enSoundType)
						{
							if(C_SoundClass[ii].ASource.isPlaying)
								C_SoundClass[ii].ASource.Stop();
						}
					}
			}
		}
	// 何も指定されてなかったら
		else
		{
			// Stopping everything always cancels the fade, even when its slot is skipped below
			// because of NotBatchControl.
			StopIE_Coroutine();
			
		// 全ての音素材をストップにする
			for(int ii = 0; ii < MAX_SOUND; ii++)
			{
					if(null != C_SoundClass[ii].ASource)
					{
						if(C_SoundClass[ii].ASource.isPlaying)
						{
					// 音素材のコントロールを設置した素材名でのみ行っていない場合のみ停止
							if(ForcedProcessFlg || !C_SoundClass[ii].NotBatchControl)
							{
								// Example: a sound set with BatchControl true is left playing by
								// _Stop() but stopped by _Stop(true).
								C_SoundClass[ii].ASource.Stop();
							}
						}
					}
			}
		}
	}
	
	/// <summary>
	/// Only acts on a slot that is playing; a sound that is already silent is left unchanged.
	/// </summary>
	void StopSoundEffect(string SoundName, float StopTime)
	{
		for(int ii = 0; ii < MAX_SOUND; ii++)
		{
			if(null != C_SoundClass[ii].ASource && null != C_SoundClass[ii].ASource.clip)
			{
				if(SoundName == C_SoundClass[ii].SoundName)
				{
					if(C_SoundClass[ii].ASource.isPlaying)
					{
						// フェードアウト中に再生が停止した場合
						StopIE_Coroutine();
						
						// StopIE_Coroutine just above has cleared any earlier fade, restoring its
						// volume if it was itself a fade-out, before this one takes over the
						// shared fields.
						IE_Coroutine = IE_StopSoundEffect(ii, StopTime);
						
						// 現在実行中の要素番号を保持する
						st_IECoroutineControlINDEX = ii;
						
						StartCoroutine(IE_Coroutine);
						break;
					}
				}
			}
		}
	}
	
	// ゲーム側にSoundManagerのStopSoundを直接指定させない
	public void _StopIE_Coroutine()
	{
		// Cancels the current fade; an interrupted fade-out also stops its sound and gets its old
		// volume back.
		StopIE_Coroutine();
	}
	
	/// <summary>
	/// After a fade ends on its own, IE_Coroutine and the slot index still point at it, so the next
	/// call here only clears those fields.
	/// </summary>
	void StopIE_Coroutine()
	{
		//--20-- フェードイン フェードアウト実行中のコルーチンを止める
		if(null != IE_Coroutine)
		{
			StopCoroutine(IE_Coroutine);
			IE_Coroutine = null;

			// 中断したフェードアウトの音は止めて、音量を戻す
			if(0f <= st_IEStopVolume)
			{
				// st_IEStopVolume is 0 or more only while IE_StopSoundEffect runs, so this undoes
				// a half-done fade-out; an interrupted fade-in keeps the volume it had reached.
				C_SoundClass[st_IECoroutineControlINDEX].ASource.Stop();
				C_SoundClass[st_IECoroutineControlINDEX].ASource.volume = st_IEStopVolume;
				st_IEStopVolume = -1f;
			}

			// 再生中のIE_CoroutineのIndex値を無効値にする
			st_IECoroutineControlINDEX = MAX_SOUND;
		}
	}
	
	/// <summary>
	/// Linear fade to 0. Example: StopTime 2 and volume 0.8; after 0.5 seconds 1.5 remain, giving
	/// 1.5 × 0.8 / 2 = 0.6.
	/// </summary>
	IEnumerator IE_StopSoundEffect(int Index, float StopTime)
	{		
		float fStopTime = StopTime;
		float fVol = C_SoundClass[Index].ASource.volume;
		// Saved in a field so StopIE_Coroutine can restore it if this fade is cut short.
		st_IEStopVolume = fVol;
		
		while(true)
		{
			fStopTime -= Time.deltaTime;
			
			// A StopTime of 0 or less reaches this branch on the first frame, before any division
			// by StopTime.
			if(fStopTime <= 0)
			{
				fStopTime = 0;
			// 指定されていた音量を再生
				C_SoundClass[Index].ASource.volume = fStopTime;
				yield return 0;
				break;
			}
	
		// 音量制御
			C_SoundClass[Index].ASource.volume = fStopTime * fVol / StopTime;
	
			yield return 0;
		}

		// The sound is stopped and its old volume restored, so the next _Play starts at normal
		// loudness.
		C_SoundClass[Index].ASource.Stop();
		C_SoundClass[Index].ASource.volume = fVol;
		st_IEStopVolume = -1f;
	}
	
	
	/*	使い方
		上の説明を参照してください */
	void DestroySound(string[] SoundName, 
						enumSoundType enumSelectSoundType = enumSoundType.NoType, 
						bool ForcedProcessFlg = false)
	{
	// 素材名で指定されていた場合
		if(0 != SoundName.Length)
		{
			// Same name matching as StopSound, but matched slots are cleared back to free.
			for(int kk = 0; kk < SoundName.Length; kk++)
			{
				for(int ii = 0; ii < MAX_SOUND; ii++)
				{
					if(null != C_SoundClass[ii].ASource && null != C_SoundClass[ii].ASource.clip)
					{
						if(SoundName[kk] == C_SoundClass[ii].SoundName)
						{
							// 破棄する要素番号とコルーチンで制御している要素番号が同じだった場合
							if(ii == st_IECoroutineControlINDEX)
								StopIE_Coroutine();
							
							RefreshAudioSource(ii);
						}
					}
				}
			}
		}
	// TypeNameで指定されていた場合
		else if(enumSoundType.NoType != enumSelectSoundType)
		{
			// Cancels the tracked fade only when its slot has the requested type.
			if(MAX_SOUND > st_IECoroutineControlINDEX)
			{
				// フェードインフェードアウト用を止める
				if(enumSelectSoundType == C_SoundClass[st_IECoroutineControlINDEX].enSoundType)
					StopIE_Coroutine();
			}

			if(0 < C_SoundClass.Length)
			{
				for(int ii = 0; ii < MAX_SOUND; ii++)
				{
					if(null != C_SoundClass[ii].ASource && null != C_SoundClass[ii].ASource.clip)
					{
						if(enumSelectSoundType == C_SoundClass[ii].enSoundType)
						{
							RefreshAudioSource(ii);
						}
					}
				}
			}
		}
	// 何も指定されてなかったら
		else
		{
			// Destroy-everything always cancels the fade first; slots with NotBatchControl true
			// are kept unless ForcedProcessFlg is set.
			StopIE_Coroutine();
			
			for(int ii = 0; ii < MAX_SOUND; ii++)
			{
					if(null != C_SoundClass[ii].ASource)
					{
						// 音素材のコントロールを設置した素材名でのみ行っていない場合のみ停止
						if(ForcedProcessFlg || !C_SoundClass[ii].NotBatchControl)
						{
							RefreshAudioSource(ii);
						}
					}
			}
		}
				
	// 読み込んだデータを削除する
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Stops the slot, clears its name and type and removes its AudioSource, leaving ASource null
	/// so SetSoundData can reuse the slot.
	/// </summary>
	void RefreshAudioSource(int Index)
	{		
		// 配列外を指定しているとエラーになる
		if(Index < C_SoundClass.Length)
		{
			C_SoundClass[Index].ASource.Stop();

			C_SoundClass[Index].SoundName = null;
			C_SoundClass[Index].enSoundType = enumSoundType.NoType;

			Destroy(C_SoundClass[Index].ASource);
			C_SoundClass[Index].ASource.clip = null;
			
			Destroy(C_SoundClass[Index].ASource);
			C_SoundClass[Index].ASource = null;
		}
	}
#endregion
}
