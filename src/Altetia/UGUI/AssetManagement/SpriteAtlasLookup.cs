/*
 * Serializable name-to-sprite table for UGUI. Its dictionary saves keys in sorted order, with each
 * value stored at the same position as its key.
 */
using UnityEngine;
using Altetia.Core;


using System;
using System.Collections.Generic;
using Altetia.Data;

namespace Altetia.UGUI.AssetManagement
{
	[Serializable]
	public class SpriteAtlasLookup : KMonoBehaviour
	{
		[SerializeField]
		private SerializableStringSpriteDictionary m_SpriteLookup = new SerializableStringSpriteDictionary ();

		public Sprite GetSpriteByName (string _spriteName)
		{
			return m_SpriteLookup [_spriteName];
		}

		public bool HasSpriteByName (string _spriteName)
		{
			return m_SpriteLookup.ContainsKey (_spriteName);
		}

		public bool AddSpriteByName (string _spriteName, Sprite _sprite)
		{
			// Existing names are kept: adding a duplicate returns false and leaves the first
			// sprite in place.
			if (!m_SpriteLookup.ContainsKey (_spriteName))
			{
				m_SpriteLookup.Add (_spriteName, _sprite);
				return true;
			}

			return false;
		}
	}

	[Serializable]
	internal class SerializableStringSpriteDictionary : SimpleUnitySerializableDictionary<string, Sprite>
	{
		public override void OnBeforeSerialize ()
		{
			lock (m_Sync)
			{
				m_Keys.Clear ();
				m_Values.Clear ();

				foreach (KeyValuePair<string, Sprite> kvp in this)
				{
					m_Keys.Add (kvp.Key);
				}

				//Sort keys and keep values in matching order
				m_Keys.Sort ();
				foreach (string key in m_Keys)
				{
					m_Values.Add (this [key]);
				}
			}
		}
	}
}
