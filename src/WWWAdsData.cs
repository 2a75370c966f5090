/// <summary>
/// リモート広告設定JSONの1件分 例: {"adType":"webView","webViewUrl":"http://…","frequency":3}
/// LitJsonが public フィールドに詰める
/// </summary>
public class WWWAdsData
{
	public string	adType;			// 広告の種類（"webView" のみ使用）
	public string	webViewUrl;		// WebViewで開くURL
	public int		frequency;		// 表示頻度
}
