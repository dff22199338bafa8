/*
 * Lazily created singleton mapping string keys to lists of parameterless callbacks. Subscribe
 * appends to a key's list, Unsubscribe removes one entry and drops the key once its list is empty,
 * and Issue runs a copy of the list so callbacks can change subscriptions while it runs.
 */
using System;
using System.Collections.Generic;

namespace Altetia.Util
{
	public class Subscriber
	{
		/// ------------------------------------------------------
		/// PROPERTIES
		///
		/// ------------------------------------------------------

		static private Subscriber sz_instance;

		private Dictionary<string, List<Action>> m_Subscriptions;

		/// ------------------------------------------------------
		/// INITIALIZATION
		///
		/// ------------------------------------------------------

		private Subscriber()
		{
			m_Subscriptions = new Dictionary<string, List<Action>>();
		}

		/// ------------------------------------------------------
		/// PUBLIC
		///
		/// ------------------------------------------------------

		public static Subscriber Instance
		{
			get
			{
				if (sz_instance == null)
				{
					sz_instance = new Subscriber();
				}
				return sz_instance;
			}
		}

		public void Subscribe(string _key, Action _callback)
		{
			List<Action> subscribed;
			if (!m_Subscriptions.ContainsKey(_key))
			{
				subscribed = new List<Action>();
				m_Subscriptions.Add(_key, subscribed);
			}
			else
			{
				subscribed = m_Subscriptions[_key];
			}

			// Duplicates are allowed: a callback added twice is stored twice and runs twice per
			// Issue.
			subscribed.Add(_callback);
		}

		public void Unsubscribe(string _key, Action _callback)
		{
			if (!m_Subscriptions.ContainsKey(_key))
			{
				return;
			}
			List<Action> subscriptions = m_Subscriptions[_key];
			// List.Remove takes out only the first matching entry.
			subscriptions.Remove(_callback);


			if (subscriptions.Count == 0)
			{
				m_Subscriptions.Remove(_key);
			}
		}

		public void Issue(string _key)
		{
			if (!m_Subscriptions.ContainsKey(_key))
			{
				return;
			}

			// Copied so that callbacks subscribing or unsubscribing during the loop do not alter
			// the list being iterated.
			List<Action> subscriptions = new List<Action>(m_Subscriptions[_key]);

			int len = subscriptions.Count;
			for (int i = 0; i < len; ++i)
			{
				Action callback = subscriptions[i];
				// A null callback can be stored by Subscribe, so it is skipped here.
				if (callback != null)
				{
					callback();
				}
			}
		}
	}
}
