/*
 * Decides whether a SQL string is logged by matching it against case-insensitive regular
 * expression patterns.
 */
using System;
using System.Text.RegularExpressions;

namespace Alravio.Listener {
	[Serializable]
	public sealed class FilterRegEx {
		private object alock = new object();

		public RegEx RegularExpressions = new RegEx();
		public bool IncludeWhenMatch = true;

		/// <summary>
		/// The first matching pattern returns IncludeWhenMatch; no match, an empty list, or any
		/// thrown exception (such as an invalid pattern) returns its opposite.
		/// </summary>
		public bool ShouldLogSQL(string sql) {
			try {
				Regex regex = null;

				foreach (string re in RegularExpressions) {
					lock (alock) {
						regex = new Regex(re, RegexOptions.IgnoreCase | RegexOptions.Singleline);
					}
					if (regex.Match(sql).Success) return IncludeWhenMatch;
				}
			} catch {
			}

			return !IncludeWhenMatch;
		}

		public int Count {
			get { return RegularExpressions.Count; }
		}
	}

}
