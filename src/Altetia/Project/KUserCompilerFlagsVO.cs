/*
 * Holds a map from flag name to on/off value and writes or reads it under the single key "Flags"
 * through the inherited Serialization helper.
 */
using System;
using System.Collections.Generic;

using Altetia.Core;
using Altetia.Data;

namespace Altetia.Project
{
	public class KUserCompilerFlagsVO : KAbstractDataVO
	{
		public Dictionary<string, bool> Flags;

		// ------------------------------------------------------
		// CONSTRUCTION
		// ------------------------------------------------------
		public KUserCompilerFlagsVO() : base()
		{
			Flags = new Dictionary<string, bool>();
		}

		// ------------------------------------------------------
		// VIRTUALS
		// ------------------------------------------------------
		public override void SerializeProperties()
		{
			Serialization.SerializeDictionary("Flags", Flags);
		}

		public override void DeserializeProperties()
		{
			// Replaces the empty dictionary made in the constructor with the one read back.
			Flags = Serialization.DeserializeDictionary<bool>("Flags");
		}
	}
}
