/*
 * Flattens plain values and KAbstractDataVO objects into a Dictionary<string, object> tree under
 * string keys, and rebuilds them from such a tree; JSON text conversion is handed to Json. Plain
 * values, lists and dictionaries are stored as given, while VOs are turned into nested
 * dictionaries through each object's Serialization helper. On reading, plain values are coerced
 * with System.Convert.ChangeType, and VOs are created with new T() and filled from their nested
 * dictionary. Reads answer missing keys or wrong shapes with default, null or empty collections,
 * while writes use Dictionary.Add and throw on a repeated key.
 */
using System.Collections.Generic;

namespace Altetia.Data
{
	public static class SerializationUtil
	{
		/// <summary>
		/// Serialized the elements into a comomon Dictionary<string, object> structure.
		/// </summary>
		/// <param name="_key">_key.</param>
		/// <param name="_data">_data.</param>
		/// <param name="_structure">_structure.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static void SerializeElement<T>(string _key, T _data, Dictionary<string, object> _structure)
		{
			// Dictionary.Add throws ArgumentException if _key was already written, so each key can
			// be serialized only once per structure; the same holds for every Serialize method
			// here.
			_structure.Add(_key, _data);
		}
		
		/// <summary>
		/// Serialized the elements into a comomon Dictionary<string, object> structure.
		/// </summary>
		/// <param name="_key">_key.</param>
		/// <param name="_data">_data.</param>
		/// <param name="_structure">_structure.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static void SerializeList<T>(string _key, List<T> _data, Dictionary<string, object> _structure)
		{
			_structure.Add(_key, _data);
		}
		
		public static void SerializeDictionary<T>(string _key, Dictionary<string, T> _data, Dictionary<string, object> _structure)
		{
			_structure.Add(_key, _data);
		}
		
		
		
		public static void SerializeElementVO<T>(string _key, T _data, Dictionary<string, object> _structure) where T : KAbstractDataVO, new()
		{
			// A null VO is stored as a null entry rather than skipped, so the key is still present
			// for readers.
			_structure.Add(_key, SafeSerializeVO(_data));
		}
		
		
		public static void SerializeListVO<T>(string _key, List<T> _data, Dictionary<string, object> _structure) where T : KAbstractDataVO, new()
		{
			// A null list is written as an empty one, so readers find the key with zero items
			// instead of a null value.
			if(_data == null){
				_data = new List<T>();
			}
			List<Dictionary<string, object>> data = new List<Dictionary<string, object>>();
			int len = _data.Count;
			for(int i = 0; i < len; i++){
				// Null items stay in place as null entries, keeping indexes aligned with the
				// source list.
				data.Add(SafeSerializeVO(_data[i]));
			}
			
			_structure.Add(_key, data);
		}
		
		public static void SerializeDictionaryVO<T>(string _key, Dictionary<string, T> _data, Dictionary<string, object> _structure) where T : KAbstractDataVO, new()
		{
			if(_data == null){
				// As with lists, a null dictionary is written as an empty one under the key.
				_data = new Dictionary<string, T>();
			}
			
			Dictionary<string, Dictionary<string, object>> data = new Dictionary<string, Dictionary<string, object>>();
			
			foreach(KeyValuePair<string, T> item in _data){
				data.Add(item.Key, SafeSerializeVO(item.Value));
			}
			
			_structure.Add(_key, data);
		}
		
		
		
		public static string SerializeToJSONString(Dictionary<string, object> _data)
		{
			return Json.Serialize(_data);
		}
		
		public static string SerializeToJSONString(KAbstractDataVO _data)
		{
			return _data.Serialization.SerializeToJSONString();
		}
		
		public static Dictionary<string, object> SerializeToDictionary(KAbstractDataVO _data)
		{
			return _data.Serialization.SerializeToDictionary();
		}
		
		private static T ChangeType<T>(object _data)
		{
			// Convert.ChangeType needs IConvertible values; for example a stored long 5 read as
			// int returns 5, while a null value read as a value type such as int throws.
			return (T) System.Convert.ChangeType(_data, typeof(T));
		}
		
		private static Dictionary<string, object> SafeSerializeVO<T>(T _vo) where T : KAbstractDataVO, new()
		{
			if(_vo == null){
				return null;
			} 
			// Serialization returns null once the VO is disposed, so a disposed VO is written as
			// an empty dictionary rather than throwing.
			Dictionary<string, object> vo = _vo.Serialization != null ? _vo.Serialization.SerializeToDictionary() : new Dictionary<string, object>();
			return vo;
		}
		
		private static T SafeDeserializeVO<T>(Dictionary<string, object> _data) where T : KAbstractDataVO, new()
		{
			// T is constrained to KAbstractDataVO, a class, so null is a valid result and is what
			// a missing or non-dictionary entry turns into.
			T vo = null;
			if(_data != null){
				vo = new T();
				vo.Serialization.DeserializeFromDictionary(_data);
			}
			return vo;
		}
		
		
		
		
		
		public static Dictionary<string, object> DeserializeFromJSONString(string _jsonString)
		{
			// The as cast yields null whenever Json.Deserialize returns anything other than a
			// Dictionary<string, object>.
			return Json.Deserialize(_jsonString) as Dictionary<string, object>;
		}
		
		public static T DeserializeFromJSONString<T>(string _jsonString) where T : KAbstractDataVO, new()
		{
			T vo = new T();
			
			vo.Serialization.DeserializeFromJSONString(_jsonString);
			
			return vo;
		}
		
		
		public static T DeserializeFromDictionary<T>(Dictionary<string, object> _data) where T : KAbstractDataVO, new()
		{
			T vo = new T();
			
			vo.Serialization.DeserializeFromDictionary(_data);
			
			return vo;
		}
		
		
		
		public static T DeserializeElement<T>(string _key, Dictionary<string, object> _structure)
		{
			if(_structure.ContainsKey(_key)){
				return ChangeType<T>(_structure[_key]);
			} 
			
			
			// A missing key returns the type default, such as 0 for int or null for string,
			// without throwing.
			return default(T);
		}
		
		public static List<T> DeserializeList<T>(string _key, Dictionary<string, object> _structure)
		{
			List<T> data = new List<T>();
			
			if(_structure.ContainsKey(_key)){
				// Only a value stored as List<object> is read; any other type, including a typed
				// List<T> that was never parsed, gives an empty list.
				List<object> structure = _structure[_key] as List<object>;
				if(structure != null){
					int len = structure.Count;
					for(int i = 0; i < len; i++){
						data.Add(ChangeType<T>(structure[i]));
					}
				}
			}
			
			
			
			return data;
		}
		
		
		public static Dictionary<string, T> DeserializeDictionary<T>(string _key, Dictionary<string, object> _structure)
		{
			Dictionary<string, T> data = new Dictionary<string, T>();
			
			if(_structure.ContainsKey(_key)){
				// Likewise only a Dictionary<string, object> value is read; any other shape leaves
				// the result empty.
				Dictionary<string, object> structure = _structure[_key] as Dictionary<string, object>;
				if(structure != null){
					foreach(KeyValuePair<string, object> item in structure){
						data.Add(item.Key, ChangeType<T>(item.Value));
					}
				}
			}
			
			return data;
		}
		
		
		
		
		public static T DeserializeElementVO<T>(string _key, Dictionary<string, object> _structure) where T : KAbstractDataVO, new()
		{
			Dictionary<string, object> structure = null;
			if(_structure.ContainsKey(_key)){
				// A key that is present but not a dictionary also ends as null, the same as a
				// missing key.
				structure = _structure[_key] as Dictionary<string, object>;
			} 
			
			T vo = SafeDeserializeVO<T>(structure);
			return vo;
		}
		
		
		public static List<T> DeserializeListVO<T>(string _key, Dictionary<string, object> _structure) where T : KAbstractDataVO, new()
		{
			List<T> data = new List<T>();
			
			if(_structure.ContainsKey(_key)){
				List<object> structure = _structure[_key] as List<object>;
				if(structure != null){
					int len = structure.Count;
					Dictionary<string, object> currentStructure;
					for(int i = 0; i < len; i++){
						// Elements that are not dictionaries become null entries, so the result
						// keeps the source count and order.
						currentStructure = structure[i] as Dictionary<string, object>;
						data.Add(SafeDeserializeVO<T>(currentStructure));
					}
				}
			}
			
			
			
			return data;
		}
		
		
		public static Dictionary<string, T> DeserializeDictionaryVO<T>(string _key, Dictionary<string, object> _structure) where T : KAbstractDataVO, new()
		{
			Dictionary<string, T> data = new Dictionary<string, T>();
			
			if(_structure.ContainsKey(_key)){
				Dictionary<string, object> structure = _structure[_key] as Dictionary<string, object>;
				if(structure != null){
					foreach(KeyValuePair<string, object> item in structure){
						// Entries whose value is not a dictionary are kept under their key with a
						// null VO.
						data.Add(item.Key, SafeDeserializeVO<T>(item.Value as Dictionary<string, object>));
					}
				}
			}
			
			return data;
		}
	}
}
