using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
	/// <summary>
	/// Prize wheel spin result. Its fields are read only when Status is "ok".
	/// </summary>
	public class PlayPrizeWheelMinigameSRVO:BaseServerDataVO
	{
        /// <summary>
        /// Is the user currently allowed to perform another Prize Wheel Spin?
        /// </summary>
		public bool BonusSpinAllowed;

        /// <summary>
        /// The winning index calculated on the server.
        /// </summary>
		public int WinningIndex;

        /// <summary>
        /// The prize awarded.
        /// </summary>
        public PrizeWheelPrizeVO Prize;

		public PlayPrizeWheelMinigameSRVO() : base()
		{
		}

        #region IDataVO implementation
        public override void DeserializeProperties ()
        {
            base.DeserializeProperties ();

            if (Status == "ok")
            {
                BonusSpinAllowed = Serialization.DeserializeElement<bool>("BonusSpinAllowed");
                WinningIndex     = Serialization.DeserializeElement<int>("WinningIndex");
                Prize            = Serialization.DeserializeElementVO<PrizeWheelPrizeVO>("prize");
            }
        }
        #endregion

	}
}
