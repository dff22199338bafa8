using Altetia.Core;

namespace DRAVAVAN.Lotto.Net
{
    /// <summary>
    /// A class to handle redemption of a collection set
    /// </summary>
    public class RedeemCollectionSetService : BaseLottoService
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="RedeemCollectionSetService"/> class.
        /// </summary>
        public RedeemCollectionSetService( string _uuid, string _email, DRAVAVAN.Lotto.Data.ThemeVO _vo ) : base( _uuid, _email )
        {
            this.URL = AppContent.Instance.Environment + "redeemcollection";
            // _vo and its CollectionSet must be non-null.
            this.AddParam("collectionSetID", _vo.CollectionSet.ID);
        }

        /// <summary>
        /// Validates the response data.
        /// </summary>
        /// <param name="_data">Response data.</param>
        protected override bool ValidateResponseData( Altetia.Net.RESTResponseData _data )
        {
            DRAVAVAN.Lotto.Data.BaseServerDataVO vo = new DRAVAVAN.Lotto.Data.BaseServerDataVO();
            // DeserializeVO also returns true for a parsed reply that lists server errors, so
            // IsValidResponse makes only status "ok" pass.
            if ( this.DeserializeVO( vo, _data, false, true ) && IsValidResponse )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Dispose self.
        /// </summary>
        protected override void DisposeSelf()
        {
            base.DisposeSelf();
        }

    }
}
