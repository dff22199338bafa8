using Altetia.Data;
using System.Collections.Generic;

/// <summary>
///-Description:
///		Defines a Define Action
///LetsPlay object of the Custom Action Server Model
/// </summary>

namespace DRAVAVAN.Common.SDK
{
    public class LPDefineActionVO : KAbstractDataVO
    {
        public string Name;
        public LPActionKindEnum Kind;
        public List<LPActionArgVO> Args;

        public LPDefineActionVO() : base()
        {
            // Args starts as an empty list rather than null, so serializing a freshly built action
            // writes an empty list.
            Args = new List<LPActionArgVO>();
        }

        /// <summary>
        /// This method is used to set the LPActionVO 
        /// serialization variables
        /// </summary>
        public override void SerializeProperties()
        {
            Serialization.SerializeElement<string>("Name", Name);
            // Kind is stored as its integer value, so reordering or renumbering LPActionKindEnum
            // changes what existing serialized data means.
            Serialization.SerializeElement<int>

                ("Kind", (int)Kind);
            Serialization.SerializeListVO<LPActionArgVO>("Args", Args);
        }
    }
}
