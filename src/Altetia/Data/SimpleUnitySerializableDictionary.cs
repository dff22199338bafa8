using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Altetia.Data
{
	/// <summary>
	/// Simple serializable dictionary in a version that works with Unity Serialization
	/// </summary>
	/// <typeparam name="TKey">The 1st type parameter.</typeparam>
	/// <typeparam name="TValue">The 2nd type parameter.</typeparam>
	[Serializable]
	public class SimpleUnitySerializableDictionary<TKey, TValue> : IEnumerable, ISerializationCallbackReceiver, IDictionary<TKey, TValue>
	{
		/// <summary>
		/// Own sync object
		/// </summary>
		protected readonly object m_Sync = new object();
		/// <summary>
		/// SerializableDictionary.Keys
		/// </summary>
		[SerializeField]
		protected List<TKey> m_Keys = new List<TKey>();
		/// <summary>
		/// SerializableDictionary.Values
		/// </summary>
		[SerializeField]
		protected List<TValue> m_Values = new List<TValue>();

		/// <summary>
		/// Internal Dictionary
		/// </summary>
		private Dictionary<TKey, TValue> m_InternalDict = new Dictionary<TKey, TValue>();

		
		#region IEnumerable Members
		
		/// <summary>
		/// Get the enumerator
		/// </summary>
		/// <returns>IEnumerator<TValue></returns>
		IEnumerator IEnumerable.GetEnumerator ()
		{
			lock (m_Sync) {
				// The lock covers only creating the enumerator, not the iteration that follows.
				return m_InternalDict.GetEnumerator ();
			}
		}
		#endregion
		
		#region ISerializationCallbackReceiver Members
		
		/// <summary>
		/// Raises the before serialize event.
		/// </summary>
		public virtual void OnBeforeSerialize ()
		{
			// Monitor locks are re-entrant, so enumerating this while the lock is held does not
			// deadlock.
			lock (m_Sync) {
				// The lists mirror the internal dictionary only at save time. They are rebuilt in
				// full on each save so that removed entries do not persist.
				m_Keys.Clear ();
				m_Values.Clear ();
				
				// add each record to the records list
				foreach (KeyValuePair<TKey, TValue> pair in this) {
					// Each key and its value share an index, and OnAfterDeserialize depends on
					// that pairing.
					m_Keys.Add (pair.Key);
					m_Values.Add (pair.Value);
				}
			}
		}
		
		/// <summary>
		/// Raises the after deserialize event.
		/// </summary>
		public virtual void OnAfterDeserialize ()
		{
			lock (m_Sync) {
				// Clear runs first so that a second load does not hit duplicate keys in Add.
				Clear ();
				
				// The loop is bounded by m_Keys. If m_Values is shorter, the indexer throws; a
				// repeated key makes Add throw.
				for (int i = 0; i < m_Keys.Count; i++) {
					Add (m_Keys[i], m_Values[i]);
				}
			}
		}
		#endregion

		#region IDictionary Members
		
		/// <summary>
		/// Add the specified key and value.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		public void Add (TKey key, TValue value)
		{
			lock (m_Sync) {
				// A duplicate key throws here, while the indexer setter overwrites the existing
				// value.
				m_InternalDict.Add (key, value);
			}
		}
		
		/// <summary>
		/// Determines whether this instance contains the specified key.
		/// </summary>
		/// <param name="key">Key.</param>
		public bool ContainsKey (TKey key)
		{
			lock (m_Sync) {
				return m_InternalDict.ContainsKey (key);
			}
		}
		
		/// <summary>
		/// Remove the specified key.
		/// </summary>
		/// <param name="key">Key.</param>
		public bool Remove (TKey key)
		{
			lock (m_Sync) {
				return m_InternalDict.Remove (key);
			}
		}
		
		/// <summary>
		/// Tries the loads the Value from the key.
		/// </summary>
		/// <returns><c>true</c>, if get value was tryed, <c>false</c> otherwise.</returns>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		public bool TryGetValue (TKey key, out TValue value)
		{
			lock (m_Sync) {
				return m_InternalDict.TryGetValue (key, out value);
			}
		}

		#endregion

		#region ICollection Members

		/// <summary>
		/// Add the specified item.
		/// </summary>
		/// <param name="item">Item.</param>
		public void Add (KeyValuePair<TKey, TValue> item)
		{
			lock (m_Sync) {
				((ICollection<KeyValuePair<TKey, TValue>>) m_InternalDict).Add (item);
			}
		}
		
		/// <summary>
		/// Clear this instance.
		/// </summary>
		public void Clear ()
		{
			lock (m_Sync) {
				m_InternalDict.Clear ();
			}
		}
		
		/// <summary>
		/// Contains the specified item.
		/// </summary>
		/// <param name="item">Item.</param>
		public bool Contains (KeyValuePair<TKey, TValue> item)
		{
			lock (m_Sync) {
				return ((ICollection<KeyValuePair<TKey, TValue>>) m_InternalDict).Contains (item);
			}
		}
		
		/// <summary>
		/// Copies to.
		/// </summary>
		/// <param name="array">Array.</param>
		/// <param name="arrayIndex">Array index.</param>
		public void CopyTo (KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			lock (m_Sync) {
				((ICollection<KeyValuePair<TKey, TValue>>) m_InternalDict).CopyTo (array, arrayIndex);
			}
		}
		
		/// <summary>
		/// Remove the specified item.
		/// </summary>
		/// <param name="item">Item.</param>
		public bool Remove (KeyValuePair<TKey, TValue> item)
		{
			lock (m_Sync) {
				return ((ICollection<KeyValuePair<TKey, TValue>>) m_InternalDict).Remove (item);
			}
		}
		#endregion

		#region IEnumerable Members
		
		/// <summary>
		/// Gets an enumerator over the key/value pairs within the SerializableDictionary.
		/// </summary>
		/// <returns>
		/// An IEnumerator.
		/// </returns>
		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator ()
		{
			lock (m_Sync) {
				return m_InternalDict.GetEnumerator ();
			}
		}
		#endregion

		#region Properties
		
		/// <summary>
		/// Gets or sets the get and set value of the specified key.
		/// </summary>
		/// <value>The get and set value of the specified key.</value>
		/// <param name="index">Index.</param>
		public TValue this [TKey index] {
			get {
				lock (m_Sync) {
					// A missing key throws KeyNotFoundException; use TryGetValue to avoid that.
					return m_InternalDict [index];
				}
			}
			set {
				lock (m_Sync) {
					m_InternalDict [index] = value;
				}
			}
		}
		
		/// <summary>
		/// Gets the string array of keys.
		/// </summary>
		/// <value>The get keys.</value>
		public ICollection<TKey> Keys {
			get {
				lock (m_Sync) {
					// Returns the live key view, so later reads of it are not covered by the lock.
					return m_InternalDict.Keys;
				}
			}
		}
		
		/// <summary>
		/// Gets an array of values.
		/// </summary>
		/// <value>The get values.</value>
		public ICollection<TValue> Values {
			get {
				lock (m_Sync) {
					return m_InternalDict.Values;
				}
			}
		}
		
		/// <summary>
		/// Gets the number of elements in the SerializableDictionary.
		/// </summary>
		/// <value>
		/// The count.
		/// </value>
		/// <returns>
		/// The number of elements.
		/// </returns>
		public int Count {
			get {
				lock (m_Sync) {
					return m_InternalDict.Count;
				}
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this instance is read only.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is read only; otherwise, <c>false</c>.
		/// </value>
		/// <returns>
		/// True if the collection should be read-only; otherwise False.
		/// </returns>
		public bool IsReadOnly {
			get {
				return false;
			}
		}
		
		#endregion
	}
}
