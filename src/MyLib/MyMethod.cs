/// <summary>
/// MyMethod.cs
/// 
/// よく使う GameObject 操作
/// @static
/// </summary>

using UnityEngine;

namespace MyLib
{
	public class MyMethod : MonoBehaviour
	{
		// Resources のプレハブを生成
		public static GameObject setInstantiate(string strPath)
		{
			// Resources.Load returns null for an unknown path, and Instantiate then throws.
			return Instantiate(Resources.Load(strPath)) as GameObject;
		}

		// 親子付け
		public static void setParrent(ref GameObject goChild, ref GameObject goParrent)
		{
			// Assigning transform.parent keeps the world position, so callers set local position
			// and scale afterwards, as ItemManager does.
			goChild.transform.parent = goParrent.transform;
		}

		public static void setLocalPosition(ref GameObject goObj, Vector3 vPos)
		{
			goObj.transform.localPosition = vPos;
		}

		public static void setLocalScale(ref GameObject goObj, Vector3 vScale)
		{
			goObj.transform.localScale = vScale;
		}

		// タグの付いたオブジェクトを全部破棄
		public static void setDestroyTag(string strTag)
		{
			// Destroy takes effect at the end of the frame, so tagged objects can still be found
			// during the same frame.
			foreach( GameObject goObj in GameObject.FindGameObjectsWithTag(strTag) )
				Destroy(goObj);
		}

		// ボタン設定（BtnMng が無ければ付ける 前の設定は上書き）
		public static void setBm(ref GameObject goBtn, string strFuncName, MyDT.EnumBtnTarget eTarget, string[] strArrArg, bool bFlg)
		{
			// An existing BtnMng is reused and all three of its fields are overwritten.
			BtnMng C_BtnMng = goBtn.GetComponent<BtnMng>();
			if( C_BtnMng == null )	C_BtnMng = goBtn.AddComponent<BtnMng>();

			C_BtnMng.strFuncName = strFuncName;
			C_BtnMng.eBtnTarget = eTarget;
			// A null array reaches the receiver as null.
			C_BtnMng.strArrArg = strArrArg;
		}
	}
}
