/*
 * Wraps a private Dictionary and raises DictionaryChanged after each mutating call, while reads go
 * straight to that dictionary with no event. The event carries plain EventArgs, so handlers learn
 * only that something changed and must re-read the contents. Only the indexer setter, both Add
 * overloads, Clear and a successful Remove raise it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Utility.Types;

// ReSharper disable InconsistentNaming

namespace Utility.Types {
	/// <summary>
	/// Observable dictionary based upon System.Collections.Generic.Dictionary (not thread-safe).
	/// </summary>
	public class ObservableDictionary<T1, T2> : IDictionary<T1, T2>, IEnumerable {
		#region Fields

		/// <summary>
		/// Every member reads or writes this one dictionary.
		/// </summary>
		readonly Dictionary<T1, T2> _dict;

		#endregion Fields

		#region Events

		public event EventHandler DictionaryChanged;

		#endregion Events

		#region Constructors

		/// <summary>
		/// Constructs a new empty observable dictionary.
		/// </summary>
		public ObservableDictionary() {
			_dict = new Dictionary<T1, T2>();
		}

		/// <summary>
		/// Constructs a new observable dictionary using a source dictionary.
		/// </summary>
		/// <param name="dictionary">The source dictionary.</param>
		public ObservableDictionary(IDictionary<T1, T2> dictionary) {
			// Copies the source entries, so later edits to the source dictionary are neither seen
			// nor reported.
			_dict = new Dictionary<T1, T2>(dictionary);
		}

		#endregion Constructors

		#region IDictionary implementation

		public int Count {
			get { return _dict.Count; }
		}

		public bool IsReadOnly {
			get { return ((ICollection<KeyValuePair<T1, T2>>) _dict).IsReadOnly; }
		}

		public ICollection<T1> Keys {
			get {
				return _dict.Keys;
			}
		}

		public ICollection<T2> Values {
			get {
				return _dict.Values;
			}
		}

		public T2 this[T1 key] {
			get {
				// The ContainsKey check means a missing key throws KeyNotFoundException with this
				// message, not the dictionary's default one.
				return _dict.ContainsKey(key) ? _dict[key] : throw new KeyNotFoundException("Tried to get non-existent key from Dictionary.");
			}
			// Adds or replaces, and raises the event either way, even when the stored value is
			// unchanged.
			set {
				_dict[key] = value;
				OnDictionaryChanged();
			}
		}

		public IEnumerator<KeyValuePair<T1, T2>> GetEnumerator() {
			return _dict.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		/// <summary>
		/// A duplicate key makes Add throw before the event line runs, so a failed add raises
		/// nothing.
		/// </summary>
		public void Add(KeyValuePair<T1, T2> item) {
			_dict.Add(item.Key, item.Value);
			OnDictionaryChanged();
		}

		/// <summary>
		/// Raises the event even when the dictionary was already empty.
		/// </summary>
		public void Clear() {
			_dict.Clear();
			OnDictionaryChanged();
		}

		public bool Contains(KeyValuePair<T1, T2> item) {
			return ((ICollection<KeyValuePair<T1, T2>>) _dict).Contains(item);
		}

		public void CopyTo(KeyValuePair<T1, T2>[] array, int arrayIndex) {
			((ICollection<KeyValuePair<T1, T2>>) _dict).CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Through the collection interface, the entry is removed only if both key and value match,
		/// e.g. key "a" holding 1 is not removed by ("a", 2).
		/// </summary>
		public bool Remove(KeyValuePair<T1, T2> item) {
			bool success = ((ICollection<KeyValuePair<T1, T2>>) _dict).Remove(item);
			if (success) {
				OnDictionaryChanged();
			}
			return success;
		}

		public bool ContainsKey(T1 key) {
			return _dict.ContainsKey(key);
		}

		public void Add(T1 key, T2 value) {
			_dict.Add(key, value);
			OnDictionaryChanged();
		}

		public bool Remove(T1 key) {
			bool success = _dict.Remove(key);
			if (success) {
				OnDictionaryChanged();
			}
			return success;
		}

		public bool TryGetValue(T1 key, out T2 value) {
			return _dict.TryGetValue(key, out value);
		}

		#endregion IDictionary implementation

		#region Non-interface methods

		void OnDictionaryChanged() {
			// Stops recipients getting NullReferenceExceptions if they try to reference the DictionaryChanged event in an override of OnDictionaryChanged.
			EventHandler handler = DictionaryChanged;
			// Reading the event into a local first means one null check guards the call, even if
			// the last handler unsubscribes in between.
			if (handler != null) {
				handler(this , new System.EventArgs());			// Notify recipients of change.
			}
		}

		#endregion Non-interface methods
	}

}
