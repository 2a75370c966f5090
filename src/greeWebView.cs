/*
 * Four seconds after start, it may show a centered web page loading the AdsManager URL, unless
 * that URL is empty or the "noadactive" or "allactive" PlayerPrefs flag is "1". Showing it enables
 * the webViewMask collider and reveals Seec_Canvas's Image and Button. closeWebview destroys the
 * web view and that canvas.
 */
using UnityEngine;

public class greeWebView : MonoBehaviour
{
    private WebViewObject webViewObject;

    private GameObject goSeecCanvas;

    private void Start()
    {
        goSeecCanvas = GameObject.Find("Seec_Canvas");
        StartCoroutine("scStartWebView");
    }

    private System.Collections.IEnumerator scStartWebView()
    {
        yield return new WaitForSeconds(4f);
        if ((AdsManager.instance.webViewUrl == string.Empty) || (AdsManager.instance.webViewUrl == null))
        {
            yield break;
        }
        if (PlayerPrefs.GetString("noadactive") == "1" || PlayerPrefs.GetString("allactive") == "1")
        {
            yield break;
        }
        // Integer Random.Range excludes its upper bound, so with a webViewFreq of 4 the page opens
        // about one start in four.
        if (scLotteryGimmik(AdsManager.instance.webViewFreq) == 0)
        {
            GameObject.Find("webViewMask").GetComponent<BoxCollider>().enabled = true;
            webViewObject = new GameObject("WebViewObject").AddComponent<WebViewObject>();
            webViewObject.Init((msg) => { });

            webViewObject.LoadURL(AdsManager.instance.webViewUrl);
            // Leaves a box height/2.5 tall and 1.2 times that wide; at 1920x1080, side margins are
            // 701 and top/bottom 324, about 518x432.
            webViewObject.SetMargins(screenSizeChageWidth(), screenSizeChageHeight(), screenSizeChageWidth(), screenSizeChageHeight());
            webViewObject.SetVisibility(true);

            goSeecCanvas.transform.FindChild("Image").gameObject.SetActive(true);
            goSeecCanvas.transform.FindChild("Button").gameObject.SetActive(true);
        }
    }

    public void closeWebview()
    {
        // Works only after the page was opened, since webViewObject stays null otherwise.
        webViewObject.SetVisibility(false);
        Destroy(webViewObject.gameObject);
        webViewObject = null;
        Destroy(goSeecCanvas);
        goSeecCanvas = null;
        GameObject.Find("webViewMask").GetComponent<BoxCollider>().enabled = false;
    }

    int screenSizeChageWidth()
    {
        int tempWidth = Mathf.CeilToInt((Screen.width - Screen.height / 2.5f * 6f / 5f) / 2f);
        if (tempWidth < 0)
        {
            tempWidth = 80;
        }
        return tempWidth;
    }

    int screenSizeChageHeight()
    {
        int tempHeight = Mathf.CeilToInt((Screen.height - (Screen.height / 2.5f)) / 2f);
        if (tempHeight < 0)
        {
            tempHeight = 576;
        }
        return tempHeight;
    }

    protected int scLotteryGimmik(int iLotteryNum)
    {
        int iRandom = Random.Range(0, iLotteryNum);
        return iRandom;
    }
}
