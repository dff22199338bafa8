/*
 * Gives a data VO two ways in and out. SerializeToDictionary and SerializeToJSONString start a
 * fresh structure and let the owner fill it. DeserializeFromJSONString and
 * DeserializeFromDictionary install a given structure and let the owner read it. The element, list
 * and dictionary methods in between all pass the current structure to SerializationUtil, so calls
 * made from the owner's SerializeProperties or DeserializeProperties write into, or read from, the
 * structure in use at that moment. The VO variants are for nested KAbstractDataVO values.
 */
using System;
using System.Collections.Generic;
using Altetia.Core;

namespace Altetia.Data
{
	/// <summary>
	/// Per-VO serializer: holds the structure being written or read and runs the owner's
	/// SerializeProperties/DeserializeProperties against it through SerializationUtil.
	/// </summary>
	public class SerializationHelper : KAbstractDisposable
	{
		private KAbstractDataVO m_Owner;
		/// <summary>
		/// The current structure. It starts empty, is replaced by each SerializeToDictionary or
		/// DeserializeFromDictionary, and is null after disposal.
		/// </summary>
		private Dictionary<string, object> m_Structure;
		
		public SerializationHelper(KAbstractDataVO _owner)
		{
			m_Owner = _owner;
			m_Structure = new Dictionary<string, object>();
		}
		
		protected override void DisposeSelf()
		{
			m_Owner = null;
			m_Structure = null;
			base.DisposeSelf();
		}
		
		public void SerializeElement<T>(string _key, T _data)
		{
			SerializationUtil.SerializeElement(_key, _data, m_Structure);
		}
		
		public void SerializeList<T>(string _key, List<T> _data)
		{
			SerializationUtil.SerializeList(_key, _data, m_Structure);
		}
		
		public void SerializeDictionary<T>(string _key, Dictionary<string, T> _data)
		{
			SerializationUtil.SerializeDictionary(_key, _data, m_Structure);
		}
		
		public void SerializeElementVO<T>(string _key, T _data) where T : KAbstractDataVO, new()
		{
			SerializationUtil.SerializeElementVO(_key, _data, m_Structure);
		}
		
		public void SerializeListVO<T>(string _key, List<T> _data) where T : KAbstractDataVO, new()
		{
			SerializationUtil.SerializeListVO(_key, _data, m_Structure);
		}
		
		public void SerializeDictionaryVO<T>(string _key, Dictionary<string, T> _data) where T : KAbstractDataVO, new()
		{
			SerializationUtil.SerializeDictionaryVO(_key, _data, m_Structure);
		}
		
		public T DeserializeElement<T>(string _key)
		{
			return SerializationUtil.DeserializeElement<T>(_key, m_Structure);
		}
		
		public List<T> DeserializeList<T>(string _key)
		{
			return SerializationUtil.DeserializeList<T>(_key, m_Structure);
		}
		
		public Dictionary<string, T> DeserializeDictionary<T>(string _key)
		{
			return SerializationUtil.DeserializeDictionary<T>(_key, m_Structure);
		}
		
		public T DeserializeElementVO<T>(string _key) where T : KAbstractDataVO, new()
		{
			return SerializationUtil.DeserializeElementVO<T>(_key, m_Structure);
		}
		
		public List<T> DeserializeListVO<T>(string _key) where T : KAbstractDataVO, new()
		{
			return SerializationUtil.DeserializeListVO<T>(_key, m_Structure);
		}
		
		public Dictionary<string, T> DeserializeDictionaryVO<T>(string _key) where T : KAbstractDataVO, new()
		{
			return SerializationUtil.DeserializeDictionaryVO<T>(_key, m_Structure);
		}
		
		/// <summary>
		/// Writes the owner into a new structure, which stays the current one.
		/// </summary>
		public Dictionary<string, object> SerializeToDictionary()
		{
			// A new dictionary each time, so a structure returned earlier is not changed by a
			// later SerializeToDictionary of the same owner.
			m_Structure = new Dictionary<string, object>();
			// The owner's writes through the Serialize methods above land in m_Structure, so it
			// must already be the new dictionary when this runs.
			m_Owner.SerializeProperties();
			return m_Structure;
		}
		
		public string SerializeToJSONString()
		{
			return SerializationUtil.SerializeToJSONString(SerializeToDictionary());
		}
		
		/// <summary>
		/// Throws on malformed JSON and when the top level is not an object.
		/// </summary>
		public void DeserializeFromJSONString(string _jsonString)
		{
			Dictionary<string, object> structure = SerializationUtil.DeserializeFromJSONString(_jsonString);
			if (structure == null)
			{
				throw new FormatException("The JSON top level is not an object.");
			}
			DeserializeFromDictionary(structure);
		}
		
		/// <summary>
		/// The structure is kept, so the owner can read further keys from it later.
		/// </summary>
		public void DeserializeFromDictionary(Dictionary<string, object> _data)
		{
			// Set before DeserializeProperties runs, because the owner's Deserialize calls read
			// m_Structure. The dictionary is stored as given, not copied, so the caller's later
			// changes to it show through.
			m_Structure = _data;
			m_Owner.DeserializeProperties();
		}
	}
}
