// Stand-in for the UniWebView plugin's web view component: it logs the URL it would open and answers the device's back button.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Load logs the URL and reports the page loaded; nothing is drawn. While shown with
/// backButtonEnable, the back button (Escape) asks OnWebViewShouldClose and hides when it answers yes.
/// </summary>
public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;

	public bool autoShowWhenLoadComplete;
	public bool backButtonEnable = true;
	public bool bouncesEnable;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets();

	private bool m_IsShown;

	public void Load(string _url)
	{
		Debug.Log("[UniWebView] would open " + _url);
		if (OnLoadComplete != null)
		{
			OnLoadComplete(this, true, null);
		}
		if (autoShowWhenLoadComplete)
		{
			m_IsShown = true;
			Debug.Log("[UniWebView] shown");
		}
	}

	private void Update()
	{
		if (m_IsShown && backButtonEnable && Input.GetKeyDown(KeyCode.Escape) && OnWebViewShouldClose != null && OnWebViewShouldClose(this))
		{
			Hide();
		}
	}

	public void Hide()
	{
		if (m_IsShown)
		{
			m_IsShown = false;
			Debug.Log("[UniWebView] hidden");
		}
	}
}

/// <summary>
/// Margins of the web view from the screen edges, in points.
/// </summary>
public class UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;
}

/// <summary>
/// A "uniwebview://path?key=value" message sent by a page.
/// </summary>
public struct UniWebViewMessage
{
	public string path { get; private set; }

	public Dictionary<string, string> args { get; private set; }
}
