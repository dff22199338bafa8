using UnityEngine;
namespace DRAVAVAN.Lotto.Manager
{
	/// <summary>
	/// Uni web view message event arguments.
	/// </summary>
	public class UniWebViewMessageEventArgs : System.EventArgs
    {
		/// <summary>
		/// The message.
		/// </summary>
		public UniWebViewMessage Message;
        
		/// <summary>
		/// Initializes a new instance of the <see cref="DRAVAVAN.Lotto.Manager.UniWebViewMessageEventArgs"/> class.
		/// </summary>
		/// <param name="_message">Message.</param>
		public UniWebViewMessageEventArgs(UniWebViewMessage _message)
        {
            Message = _message;
        }
    }

	/// <summary>
	/// Uni web view manager.
	/// </summary>
	public class UniWebViewManager : Altetia.Core.KAbstractDisposable
	{
		/// <summary>
		/// Occurs when on uni web views recieved message.
		/// </summary>
		public event System.EventHandler<UniWebViewMessageEventArgs> OnUniWebViewMessageReceived;
		/// <summary>
		/// Occurs when on uni web views failed.
		/// </summary>
		public event System.EventHandler OnUniWebViewFailed;
		/// <summary>
		/// Occurs when on uni web view cancelled.
		/// </summary>
		public event System.EventHandler OnUniWebViewCancelled;

		private UniWebView m_UniWebView;
		private string m_PendingURL;

		/// <summary>
		/// Initializes a new instance of the <see cref="DRAVAVAN.Lotto.Manager.UniWebViewManager"/> class.
		/// </summary>
		public UniWebViewManager ()
		{
		}
		/// <summary>
		/// Launchs the web view.
		/// </summary>
		/// <param name="_url">URL.</param>
		public void LaunchWebView(string _url)
		{
			// The URL is kept until the loader has been shown, and the web view is built in its
			// callback.
			m_PendingURL = _url;
			AppContent.Instance.GenericLoader.ShowLoader("LOADING", this.OnActualLaunchWebView, null);
		}
		private void OnActualLaunchWebView()
		{
			GameObject uniWebViewGameObject = new GameObject ("[UniWebView]");
			m_UniWebView = uniWebViewGameObject.AddComponent<UniWebView> ();
			// The web view survives scene loads. CloseWebView is the only place here that destroys
			// it.
			GameObject.DontDestroyOnLoad (uniWebViewGameObject);
			this.m_UniWebView.autoShowWhenLoadComplete = true;
            this.m_UniWebView.backButtonEnable = true;
			this.m_UniWebView.bouncesEnable = true;
			this.m_UniWebView.OnReceivedMessage += this.HandleOnReceivedMessage;
			this.m_UniWebView.OnLoadComplete += this.HandleOnLoadComplete;
			this.m_UniWebView.OnWebViewShouldClose += this.HandleOnWebViewShouldClose;
			// This is set before loading and cleared only in CloseWebView, so a failed load leaves
			// it set until the view is closed.
			AppContent.Instance.IsOutOfExperience = true;
			this.m_UniWebView.Load(m_PendingURL);
			m_PendingURL = null;
		}
		private bool HandleOnWebViewShouldClose(UniWebView webView)
		{
			Debug.Log("Uni Web View Should Close");
			EventHandlerExtensions.Dispatch(this.OnUniWebViewCancelled, this);
			// Returning false keeps the view open. Listeners to OnUniWebViewCancelled decide
			// whether to call CloseWebView.
			return false;
		}
		private void HandleOnLoadComplete(UniWebView webView, bool success, string errorMessage)
		{
			Debug.Log("Uni Web View Loaded " + success + " Error Message: " + errorMessage + " Insets: " + this.m_UniWebView.insets.left + " " + this.m_UniWebView.insets.top + " " + this.m_UniWebView.insets.right + " " + this.m_UniWebView.insets.bottom);
			if (success == false)
			{
				EventHandlerExtensions.Dispatch(this.OnUniWebViewFailed, this);
				return;
			}
			// Audio is muted and content hidden only after a successful load. A failed load leaves
			// both as they were.
			AppContent.Instance.AudioManager.IsMasterMuted = true;
			AppContent.Instance.ContentManager.SetActiveOnAllContentGroupGameObjects(false);

		}
		private void HandleOnReceivedMessage(UniWebView webView, UniWebViewMessage message)
		{
			string argStr = string.Empty;
			foreach (System.Collections.Generic.KeyValuePair<string, string> kvp in message.args)
			{
				// Builds one entry per arg, with a trailing comma. For example, two args give "[a
				// : 1],[b : 2],".
				argStr += "[" + kvp.Key + " : " + kvp.Value + "],";
			}
			Debug.Log("Uni Web View Recieved Message " + message.path + " Args " + argStr);
			EventHandlerExtensions.Dispatch<UniWebViewMessageEventArgs>(this.OnUniWebViewMessageReceived, this, new UniWebViewMessageEventArgs(message));
		}
		/// <summary>
		/// Closes the web view.
		/// </summary>
		public void CloseWebView()
		{
			Debug.Log("Trying to close web view: " + m_UniWebView);
			// Does nothing when no view is open, because m_UniWebView is never reset here. Each
			// manager below is null-checked because this also runs from DisposeSelf.
			if (m_UniWebView != null)
			{
				this.m_UniWebView.OnReceivedMessage -= this.HandleOnReceivedMessage;
				this.m_UniWebView.OnLoadComplete -= this.HandleOnLoadComplete;
				this.m_UniWebView.OnWebViewShouldClose -= this.HandleOnWebViewShouldClose;
				m_UniWebView.Hide ();
				GameObject.Destroy (m_UniWebView.gameObject);
				if (AppContent.Instance.ContentManager != null)
				{
					Debug.Log("Actually enabling UI Manager again");
					AppContent.Instance.ContentManager.SetActiveOnAllContentGroupGameObjects(true);
				}
				if (AppContent.Instance.AudioManager != null && AppContent.Instance.AudioManager.IsDisposed == false)
				{
					AppContent.Instance.AudioManager.IsMasterMuted = false;
				}
				if (AppContent.Instance.GenericLoader != null)
				{
					AppContent.Instance.GenericLoader.HideLoader (null, false);
				}
				AppContent.Instance.IsOutOfExperience = false;
			}
		}
		/// <summary>
		/// Dispose OverRide State Of Managed or Unmanaged Objects
		/// </summary>
		protected override void DisposeSelf()
		{
			OnUniWebViewMessageReceived = null;
			OnUniWebViewFailed = null;
			OnUniWebViewCancelled = null;
			// Subscribers are cleared first. Closing here still destroys the view object, which
			// otherwise outlives scenes.
			CloseWebView ();
			base.DisposeSelf();
		}
	}
}
