/*
 * Reads the result of one lotto play from the server: winning numbers, blast-ball flags,
 * per-ticket payouts, token-ball data, a big-hit flag, messages and a curtain prize. It then
 * indexes the payouts by ID for direct lookup.
 */
using System.Collections.Generic;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class PlayLottoGameSRVO : BaseServerDataVO
    {
        public List<int> WinningNumbers;
        public int CollectionIndex;

        public List<bool> BlastBalls;

        public List<PayoutVO> Payouts;
        public int TokenBallIndex;
        public int TokenBallAmount;

        public bool IsBigHit;

        public ServerMessageVO Messages;
        public CurtainPrizeVO CurtainPrize = null;

        public Dictionary<string, PayoutVO> PayoutLookup;
        public PlayLottoGameSRVO() : base()
        {
        }

        #region IDataVO implementation
        public override void DeserializeProperties ()
        {
            base.DeserializeProperties ();

            // On any other status every field keeps its default, so PayoutLookup stays null.
            if (Status == "ok")
            {
                WinningNumbers = Serialization.DeserializeList<int>("WinningNumbers");
                CollectionIndex = Serialization.DeserializeElement<int>("CollectionIndex");
                BlastBalls = Serialization.DeserializeList<bool>("BlastBalls");
                Payouts = Serialization.DeserializeListVO<PayoutVO>("Payouts");
                Messages = Serialization.DeserializeElementVO<ServerMessageVO>("Messages");
                TokenBallIndex = Serialization.DeserializeElement<int>("TokenBallIndex");
                TokenBallAmount = Serialization.DeserializeElement<int>("TokenBallAmount");
                IsBigHit = Serialization.DeserializeElement<bool>("BigHit");
                CurtainPrize = Serialization.DeserializeElementVO<CurtainPrizeVO>("curtainPrize");

                // Built fresh on each call, so lookups reflect only this response's Payouts.
                PayoutLookup = new Dictionary<string, PayoutVO>();
                
                int count = Payouts.Count;
                for (int i = 0; i < count; i++)
                {
                    var vo = Payouts[i];
                    // Uses indexer assignment rather than Add, so when two payouts share an ID the
                    // later one wins instead of throwing. For example, IDs "a", "b", "a" leave two
                    // entries, with "a" pointing to the third payout.
                    PayoutLookup[vo.ID] = vo;
                }
            }
        }
        #endregion 
    }
}
