/*
 * Reads partial-win payout tables: a list in which each entry maps string keys to integer payout
 * lists, converted from loosely typed serialized objects.
 */
using System;
using System.Collections.Generic;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class LottoModeGamePlayVO : KAbstractDataVO
    {
        /// <summary>
        /// Fixed name strings: three pick names (Pick7, Pick8, Pick8Power), each paired with a form
        /// ending in Cash.
        /// </summary>
        public const string PICK_7 = "Pick7";
        public const string PICK_7_CASH = "Pick7Cash";

        public const string PICK_8 = "Pick8";
        public const string PICK_8_CASH = "Pick8Cash";

        public const string PICK_8_POWER = "Pick8Power";
        public const string PICK_8_POWER_CASH = "Pick8PowerCash";


        public List<Dictionary<string,List<int>>> PartialWinPayouts;


        public LottoModeGamePlayVO()
        {
        }

        public override void DeserializeProperties()
        {
            // Rebuilt on every call, so deserializing again replaces the old data instead of
            // appending to it.
            PartialWinPayouts = new List<Dictionary<string,List<int>>>();

            List<Dictionary<string,object>> partials = Serialization.DeserializeList<Dictionary<string,object>>("partialWinPayouts");

            int partialsCount = partials.Count;
            for(int i = 0; i < partialsCount; i++)
            {
                Dictionary<string,List<int>> payouts = new Dictionary<string,List<int>>();
                Dictionary<string,object> partialDict = partials[i];

                foreach(KeyValuePair<string,object> pair in partialDict)
                {
                    // Each value must be a List<object>; a value of any other type throws
                    // InvalidCastException.
                    List<object> payoutList = (List<object>)pair.Value;
                    List<int> convertedPayout = new List<int>();
                    int payoutListCount = payoutList.Count;
                    for(int j = 0; j < payoutListCount; j++)
                    {
                        // Convert.ChangeType turns each element, such as a long 25 or a double
                        // 25.0, into the int 25.
                        convertedPayout.Add((int)Convert.ChangeType(payoutList[j], typeof(int)));
                    }
                    // The keys come from a single dictionary, so they are distinct and Add cannot
                    // hit a duplicate.
                    payouts.Add(pair.Key,convertedPayout);
                }

                // An entry {"Pick7": [0, 5, 10]} ends up as PartialWinPayouts[i]["Pick7"] holding
                // 0, 5 and 10, in the same position as in the source list.
                PartialWinPayouts.Add(payouts);
            }
        }
    }
}
