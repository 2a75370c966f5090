/*
 * Shows a zoomed item: finds GameManager once and caches it, activates goZmItemBg, then
 * instantiates the ZmItem prefab under it at zero position and unit scale, tagged ItemZm.
 */
using UnityEngine;

/// <summary>
/// アイテムの拡大表示 プレハブ "ZmItem/アイテム名" を goZmItemBg の下に出す（タグ "ItemZm"）
/// </summary>
public class ItemManager : MonoBehaviour
{
	private GameManager GC_GameManager;

	public void setZmItem(string strItemName)
	{
		if( GC_GameManager == null )
			GC_GameManager = GameObject.Find("SceneManager").GetComponent<GameManager>();

		// 拡大表示の背景ごと出す（閉じるのは destroyZmItem）
		GC_GameManager.goZmItemBg.SetActive(true);
		GameObject goZmItem = MyLib.MyMethod.setInstantiate("ZmItem/" + strItemName);
		MyLib.MyMethod.setParrent(ref goZmItem, ref GC_GameManager.goZmItemBg);
		MyLib.MyMethod.setLocalPosition(ref goZmItem, Vector3.zero);
		MyLib.MyMethod.setLocalScale(ref goZmItem, Vector3.one);
		goZmItem.tag = "ItemZm";
	}
}
