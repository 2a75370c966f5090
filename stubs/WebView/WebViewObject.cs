// Stand-in for gree's unity-webview WebViewObject: a native web view over the game. It keeps the
// URL it loads, its margins from the screen edges and whether it is visible, so they can be read;
// each action prints one line.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string Url { get; private set; }
	public int MarginLeft { get; private set; }
	public int MarginTop { get; private set; }
	public int MarginRight { get; private set; }
	public int MarginBottom { get; private set; }
	public bool Visible { get; private set; }

	// cb would receive the messages the page sends to the game; none come here.
	public void Init(Action<string> cb)
	{
		Console.WriteLine("[WebView] init");
	}

	public void LoadURL(string url)
	{
		Url = url;
		Console.WriteLine("[WebView] load " + url);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		MarginLeft = left;
		MarginTop = top;
		MarginRight = right;
		MarginBottom = bottom;
		Console.WriteLine("[WebView] margins " + left + "," + top + "," + right + "," + bottom);
	}

	public void SetVisibility(bool v)
	{
		Visible = v;
		Console.WriteLine("[WebView] " + (v ? "shown" : "hidden"));
	}
}
