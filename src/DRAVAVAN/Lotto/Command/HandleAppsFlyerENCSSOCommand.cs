using System;
using System.Collections.Generic;
using System.Text;
using Altetia.Command;
using Altetia.Util;
using DRAVAVAN.Common.Promo;
using DRAVAVAN.Lotto.Data;
using UnityEngine;

namespace DRAVAVAN.Lotto.Command
{
	/// <summary>
	/// Signs in the user named by the install attribution: its "encsso" value holds the gmt and
	/// email of the user the install link was made for, encrypted with the attribution key. A value
	/// already handled on an earlier launch (the one saved on disk) is skipped; a new one becomes the
	/// pending login and is saved so it is used once.
	/// </summary>
	public class HandleAppsFlyerENCSSOCommand : AbstractCommand
	{
		private SaveLocalAppsFlyerDataCommand m_SaveCommand;

		public HandleAppsFlyerENCSSOCommand() {}

		protected override void DisposeSelf()
		{
			if (m_SaveCommand != null)
			{
				m_SaveCommand.Dispose();
				m_SaveCommand = null;
			}

			base.DisposeSelf();
		}

		protected override void ExecuteActual()
		{
			string encSSO = AppContent.Instance.AppsFlyerManager != null ? AppContent.Instance.AppsFlyerManager.EncSSO : null;
			StoredAppsFlyerConversionDataVO stored = AppContent.Instance.StoredAppsFlyerConversionData;

			if (string.IsNullOrEmpty(encSSO) || (stored != null && stored.ENCSSO == encSSO))
			{
				CompleteCommand();
				return;
			}

			string gmt = null;
			string email = null;
			try
			{
				PromoUtil.GetGMTandEmailFromPayload(GetPayloadParams(encSSO), out gmt, out email);
			}
			catch (Exception e)
			{
				Debug.LogWarning("[AppsFlyer ENCSSO] - Unreadable value: " + e.Message);
			}

			AppContent.Instance.HandleGMTEmail(gmt, email, AutoLoginConstants.APPS_FLYER);

			m_SaveCommand = new SaveLocalAppsFlyerDataCommand();
			m_SaveCommand.OnComplete += HandleSaveCommandComplete;
			m_SaveCommand.Execute();
		}

		private void HandleSaveCommandComplete(object sender, EventArgs e)
		{
			m_SaveCommand.Dispose();
			m_SaveCommand = null;

			CompleteCommand();
		}

		/// <summary>
		/// The value is base 64 text, padded as the server's replies are, whose decrypted form is a
		/// query string ("gmt=...&amp;email=...", with or without a leading URL).
		/// </summary>
		private static Dictionary<string, string> GetPayloadParams(string _encSSO)
		{
			if (_encSSO.Length % 4 != 0)
			{
				_encSSO = _encSSO.PadRight(_encSSO.Length + (4 - _encSSO.Length % 4), '=');
			}

			byte[] decrypted = ServerConstants.APPSFLYER_DECRYPT.Decrypt_ECB(Convert.FromBase64String(_encSSO));
			string payload = Encoding.UTF8.GetString(decrypted).TrimEnd('\0');

			string queryString = payload.IndexOf('?') != -1 ? URLUtil.GetQueryStringFromURL(payload) : payload;
			return URLUtil.GetQueryParamsFromQueryString(queryString);
		}
	}
}
