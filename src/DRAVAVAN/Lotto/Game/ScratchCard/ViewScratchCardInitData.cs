using DRAVAVAN.Lotto.Data;

namespace DRAVAVAN.Lotto.Game.ScratchCard
{
	/// <summary>
	/// View scratch card init data.
	/// </summary>
	public class ViewScratchCardInitData
	{
		/// <summary>
		/// Required. The controller constructor reads its banner image and config data at once.
		/// </summary>
		public LottoPathElementDataVO LottoPathData;
	}
}
