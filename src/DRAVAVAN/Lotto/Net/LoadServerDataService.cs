namespace DRAVAVAN.Lotto.Net
{
	/// <summary>
	/// Load server data service.
	/// </summary>
	public class LoadServerDataService : BaseLotto20Service
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DRAVAVAN.Lotto.Net.LoadServerDataService"/> class.
		/// </summary>
		/// <param name="_buildNumber">Build number.</param>
		public LoadServerDataService(string _buildNumber) : base(null)
		{
			// base(null) sends no gmt param. The app, language, region and device values are fixed
			// here.
			this.URL = AppContent.Instance.Environment + "api/1.0/app/config";
			this.AddParam("app", "US_EN");
			this.AddParam("appVersion", _buildNumber);
			this.AddParam("language", "EN");
			this.AddParam("region", "US");
			this.AddParam("device", "android");
		}
		/// <summary>
		/// Validates the Response Data. Must be OVERRIDDEN
		/// </summary>
		/// <returns><c>true</c>, if response data was validated, <c>false</c> otherwise.</returns>
		/// <param name="_data">Data.</param>
		protected override bool ValidateResponseData(Altetia.Net.RESTResponseData _data)
		{
			// The global AppData is replaced before parsing, so a failed parse leaves a fresh
			// empty object in place.
			AppContent.Instance.AppData = new DRAVAVAN.Lotto.Data.AppDataVO();
			// Decryption is forced because the encryption flag would otherwise be read from the
			// AppData just replaced.
			if (this.DeserializeVO(AppContent.Instance.AppData, _data, true, true))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Dispose OverRide State Of Managed or Unmanaged Objects
		/// </summary>
		protected override void DisposeSelf()
		{
			base.DisposeSelf();
		}
	}
}
