/*
 * Nests EnumBtnTarget in MyDT, a serializable enum of seven targets whose explicit values 0 to 6
 * fix the number each name is stored as.
 */
namespace MyLib
{
	using UnityEngine;
	using System.Collections;	// コルーチンを使う際に必要

	// =================================================================================================================
	// Dictionary系
	// =================================================================================================================
	public class MyDT : MonoBehaviour
	{
		/// <summary>
		/// 対象Mgrの列挙体敵な
		/// </summary>
		[System.Serializable]
		public enum EnumBtnTarget
		{
			/// <summary>
			/// Because the values are explicit, stored numbers keep their meaning if the entries
			/// are reordered.
			/// </summary>
			AppManager = 0,								// AppMgr
			SceneManager = 1,							// SceneMgr
			SocialManager = 2,							// SocialMgr
			Other = 3,									// アウター
			Self = 4,									// 自分自身のMgr
			Parrent = 5,								// 親のMgr
			BgScript = 6,
		}
	}
}
