using UnityEngine;
using MyLib;

/// <summary>
/// ボタン NGUIのOnClickで、対象Mgrの strFuncName を引数 strArrArg 付きで呼ぶ（SendMessage）
/// </summary>
public class BtnMng : MonoBehaviour
{
	public string				strFuncName;										// 呼ぶ関数名
	public MyDT.EnumBtnTarget	eBtnTarget = MyDT.EnumBtnTarget.SceneManager;		// 対象Mgr
	public string[]				strArrArg;											// 関数に渡す引数

	void OnClick()
	{
		if( string.IsNullOrEmpty(strFuncName) )	return;

		// SceneManager 以外は自分自身
		GameObject goTarget = gameObject;
		if( eBtnTarget == MyDT.EnumBtnTarget.SceneManager )	goTarget = GameObject.Find("SceneManager");

		goTarget.SendMessage(strFuncName, strArrArg);
	}
}
