/*
 * Reads a server response that lists lotto tickets, each an ID with its numbers. The ticket list
 * is read only when the status is "ok".
 */
using System.Collections.Generic;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class GetLottoTicketNumbersSRVO : BaseServerDataVO
    {
        public List<LottoTicketVO> Tickets;

        public GetLottoTicketNumbersSRVO() : base()
        {
        }
        #region IDataVO implementation
        public override void DeserializeProperties ()
        {
            base.DeserializeProperties ();

            // On any other status, Tickets stays null.
            if (Status == "ok")
            {
                Tickets = Serialization.DeserializeListVO<LottoTicketVO>("Tickets");
            }
        }
        #endregion
    }

    /// <summary>
    /// One ticket: an "ID" string and a "Numbers" list, both read with capitalized keys.
    /// </summary>
    public class LottoTicketVO : KAbstractDataVO
    {
        public string ID;

        public List<int> Numbers;

        #region IDataVO implementation
        public override void DeserializeProperties ()
        {
            ID = Serialization.DeserializeElement<string>("ID");
            Numbers = Serialization.DeserializeList<int>("Numbers");
        }
        #endregion
    }
}
