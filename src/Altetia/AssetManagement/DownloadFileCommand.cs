/*
 * Downloads one URL through a DownloadFileRESTService and completes once the service reports
 * success or failure. Progress and the downloaded bytes are read from the service while it exists,
 * and each service progress callback is passed on through OnProgress. Both end handlers
 * unsubscribe from the service before completing, and the bytes are available until the command is
 * disposed.
 */
namespace Altetia.AssetManagement
{
	using System;

	using Altetia.Command;
	using Altetia.Net;

	public class DownloadFileCommand : AbstractCommand
	{
		public event EventHandler OnProgress;

		/// <summary>
		/// Reads 0 before the command runs and after it is disposed.
		/// </summary>
		public float Progress
		{
			get
			{
				if (m_Service != null)
				{
					return m_Service.DownloadProgress;
				}
				return 0;
			}
		}

		/// <summary>
		/// Null before the command runs and after it is disposed, because both read the service.
		/// </summary>
		public byte[] DownloadedBytes
		{
			get
			{
				if (m_Service != null)
				{
					return m_Service.DownloadedBytes;
				}
				return null;
			}
		}

		public bool WasDownloadedSuccessfully
		{
			get { return m_WasDownloadedSuccessfully; }
		}

		public string ErrorReason
		{
			get { return m_ErrorReason; }
		}

		private string m_URL;
		private bool m_WasDownloadedSuccessfully = false;
		private DownloadFileRESTService m_Service;
		private string m_ErrorReason;

		public DownloadFileCommand(string _url)
		{
			m_URL = _url;
		}

		protected override void DisposeSelf()
		{
			OnProgress = null;

			if (m_Service != null)
			{
				m_Service.Dispose();
				m_Service = null;
			}

			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			m_Service = new DownloadFileRESTService(m_URL);
			m_Service.Call(HandleOnSuccess, HandleOnFailure, HandleOnProgress, false);
		}

		private void HandleOnProgress(object sender, RESTServiceEventArgs e)
		{
			OnProgress.Dispatch(this);
		}

		private void HandleOnSuccess(object sender, RESTServiceEventArgs e)
		{
			m_ErrorReason = String.Empty;
			m_WasDownloadedSuccessfully = true;

			m_Service.OnSuccess -= HandleOnSuccess;
			m_Service.OnFailure -= HandleOnFailure;
			m_Service.OnProgress -= HandleOnProgress;

			CompleteCommand();
		}

		/// <summary>
		/// The error text is the service's DebugLog; on success it is empty.
		/// </summary>
		private void HandleOnFailure(object sender, RESTServiceEventArgs e)
		{
			m_ErrorReason = e.Service.DebugLog;
			m_WasDownloadedSuccessfully = false;

			m_Service.OnSuccess -= HandleOnSuccess;
			m_Service.OnFailure -= HandleOnFailure;
			m_Service.OnProgress -= HandleOnProgress;

			CompleteCommand();
		}
	}
}
