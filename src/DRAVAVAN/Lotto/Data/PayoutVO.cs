/*
 * Holds one ticket's payout result: IDs, the payout and bet per ticket, the collection and
 * token-ball indexes and token payout, and per-position match, caller-match and wild flags.
 */
using System.Collections.Generic;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class PayoutVO :KAbstractDataVO
    {
        public string ID;
        public string TicketID;
        public int Payout;

        //Collection Data
        public int CollectionIndex;

        public int BetPerTicket;

        // added for calculating collection set total in results modal
        public int TokenIndex;
        public int TokenPayout;

        public List<bool> Matches;
        public List<bool> CallerMatches;
        public List<bool> Wilds;

        public PayoutVO()
        {
            // -1 marks that no collection index is set until deserialization supplies one;
            // TokenIndex uses the same marker below.
            CollectionIndex = -1;
            // Five false entries let the lists be indexed before any server data arrives.
            Matches = CreateBoolList(5);
            Wilds = CreateBoolList(5);
            CallerMatches = CreateBoolList(5);

            TokenIndex = -1;
            TokenPayout = 0;
        }

        /// <summary>
        /// Returns a list of _capacity false values; a capacity of 0 gives an empty list.
        /// </summary>
        private List<bool> CreateBoolList(int _capacity)
        {
            List<bool> boolList = new List<bool>();
            for(int i = 0; i < _capacity; i++)
            {
                boolList.Add(false);
            }
            return boolList;
        }

        #region IDataVO impelmentation
        
        public override void DeserializeProperties ()
        {
            ID = Serialization.DeserializeElement<string>("ID");
            BetPerTicket = Serialization.DeserializeElement<int>("BetPerTicket");
            Payout = Serialization.DeserializeElement<int>("Payout");
            // These lists replace the defaults, so their length follows the server data rather
            // than the five default entries.
            Matches = Serialization.DeserializeList<bool>("Matches");
            CallerMatches = Serialization.DeserializeList<bool>("CallerMatches");
            // Read from the key "Wild" into Wilds.
            Wilds = Serialization.DeserializeList<bool>("Wild");
            
            CollectionIndex = Serialization.DeserializeElement<int>("CollectionIndex");

            // The keys "TokenBallIndex" and "TokenBallPayout" fill TokenIndex and TokenPayout,
            // overwriting the -1 and 0 defaults.
            TokenIndex = Serialization.DeserializeElement<int>("TokenBallIndex");
            TokenPayout = Serialization.DeserializeElement<int>("TokenBallPayout");
        }
        #endregion
    }
}
