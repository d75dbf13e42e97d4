/*
 * Keeps an ordered list of strings in a StringCollection, and every member passes straight to it,
 * so indexing, duplicates and null follow StringCollection rules.
 */
using System;
using System.Collections.Specialized;

namespace Alravio.Listener
{
	[Serializable()]
	public sealed class RegEx
	{
		private StringCollection _regEx = new StringCollection();

		public RegEx()
		{

		}

		public string this[int index]
		{
			get { return _regEx[index]; }
			set { _regEx[index] = value; }
		}
		public int Count
		{
			get { return _regEx.Count; }
		}

		/// <summary>
		/// Returning StringEnumerator lets foreach walk the strings even though the class
		/// implements no collection interface.
		/// </summary>
		public StringEnumerator GetEnumerator()
		{
			return _regEx.GetEnumerator();
		}


		/// <summary>
		/// Returns the new string's index, for example 0 on an empty list.
		/// </summary>
		public int Add(string value)
		{
			return _regEx.Add(value);
		}

		public void Clear()
		{
			_regEx.Clear();
		}

		public bool Contains(string value)
		{
			return _regEx.Contains(value);
		}

		public int IndexOf(string value)
		{
			return _regEx.IndexOf(value);
		}

		public void Insert(int index, string value)
		{
			_regEx.Insert(index, value);
		}

		public bool IsReadOnly
		{
			get { return _regEx.IsReadOnly; }
		}

		public void Remove(string value)
		{
			_regEx.Remove(value);
		}
		public void RemoveAt(int index)
		{
			_regEx.RemoveAt(index);
		}
	}
}
