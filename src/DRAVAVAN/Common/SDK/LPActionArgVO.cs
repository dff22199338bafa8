using UnityEngine;

using Altetia.Util;
using Altetia.Data;

namespace DRAVAVAN.Common.SDK
{
	/// <summary>
	/// One argument of a custom Leanplum action, written out by key name inside the action
	/// definition sent to the native side.
	/// </summary>
	public class LPActionArgVO : KAbstractDataVO
	{
		/// <summary>
		/// Name of the action argument, the identifier.
		/// </summary>
		public string	Name;
		
		/// <summary>
		/// The action type, if you haven't guessed.
		/// </summary>
		public LPActionTypeEnum	Type;
		
		/// <summary>
		/// The default float value if we need that type
		/// </summary>
		public float	DFloat;
		
		/// <summary>
		/// The default integer value if we need that type
		/// </summary>
		public int		DInt;
		
		/// <summary>
		/// The default string value if we need that type
		/// </summary>
		public string	DString;
		
		/// <summary>
		/// The default boolean value if we need that type
		/// </summary>
		public bool		DBool;
		
		/// <summary>
		/// The default file value if we need that type
		/// </summary>
		public string	DFile;
		
		/// <summary>
		/// The default color value if we need that type
		/// </summary>
		public Color	DColor;
		
		/// <summary>
		/// The default action value if we need that type
		/// </summary>
		public string	DAction;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public LPActionArgVO () {}
		
		public override void SerializeProperties ()
		{
			Serialization.SerializeElement<string>("Name", Name);
			// Type goes out as its integer value, so reordering LPActionTypeEnum members changes
			// what is sent.
			Serialization.SerializeElement<int>("Type", (int)Type);
			
			Serialization.SerializeElement<float>("DFloat", DFloat);
			Serialization.SerializeElement<int>("DInt", DInt);
			Serialization.SerializeElement<string>("DString", DString);
			Serialization.SerializeElement<bool>("DBool", DBool);
			Serialization.SerializeElement<string>("DFile", DFile);
			// Sent as a hex string from ColorToHex32, the form GetContextColor parses back with
			// HexToColor32.
			Serialization.SerializeElement<string>("DColor", ColorUtil.ColorToHex32(DColor));
			Serialization.SerializeElement<string>("DAction", DAction);
		}
	}
}
