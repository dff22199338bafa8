namespace DRAVAVAN.Lotto.Net
{
	/// <summary>
	/// Debug log error service.
	/// </summary>
	public class DebugLogErrorService : Altetia.Net.RESTService
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DRAVAVAN.Lotto.Net.DebugLogErrorService"/> class.
		/// </summary>
		/// <param name="_url">URL.</param>
		public DebugLogErrorService(string _url)
		{
			// This is not a BaseLottoService, so it sends no requestId, cookie or verifier, and it
			// has no failure hook that could send another log call.
			this.URL = AppContent.Instance.Environment + "debug/log-error";
			this.AddParam("url", _url);

		}

		/// <summary>
		/// Validates the Response Data. Must be OVERRIDDEN
		/// </summary>
		/// <returns><c>true</c>, if response data was validated, <c>false</c> otherwise.</returns>
		/// <param name="_data">Data.</param>
		protected override bool ValidateResponseData(Altetia.Net.RESTResponseData _data)
		{
			// Any reply is accepted.
			return true;
		}
	}
}
