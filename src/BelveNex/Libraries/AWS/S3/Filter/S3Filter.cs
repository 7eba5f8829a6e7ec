/*
 * Decides whether an S3 key passes a user filter. The key must match KeyNameMask and must not
 * match ExcludeMask, and its last-modified text must fall inside any enabled date bounds. Masks
 * are wildcard patterns that Wildcard.WildcardToRegex turns into anchored regular expressions;
 * when RegularExpression is set they are used as raw, unanchored patterns instead. In wildcard
 * mode a '|' separates alternative masks. MatchCase picks case-sensitive matching or
 * RegexOptions.IgnoreCase for every pattern, and the check methods read the settings without
 * changing them.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace BelveNex.Libraries.AWS.S3.Filter
{
	#region filterclass

    public class S3Filter
	{
		private string _bucketName = String.Empty;
		private string _keyNameMask = String.Empty;
        private string _excludeMask = String.Empty;
        private bool _regex = false;
		private bool _matchCase = false;
		private bool _isOlder = false;
		private bool _isNewer = false;
		private DateTime _olderDt;
		private DateTime _newerDt;
		private bool _stop = false;

		public string BucketName
		{
			get { return _bucketName; }
			set { _bucketName = value;}
		}

		public string KeyNameMask
		{
			get { return _keyNameMask; }
			set { _keyNameMask = value;}
		}

        public string ExcludeMask
        {
            get { return _excludeMask; }
            set { _excludeMask = value; }
        }

		public bool RegularExpression
		{
			get { return _regex; }
			set { _regex = value;}
		}

		public bool MatchCase
		{
			get { return _matchCase; }
			set { _matchCase = value; }
		}

		public bool IsOlder
		{
			get { return _isOlder; }
			set { _isOlder = value; }
		}

		public bool IsNewer
		{
			get { return _isNewer; }
			set { _isNewer = value; }
		}

		public DateTime OlderDateTime
		{
			get { return _olderDt; }
			set { _olderDt = value; }
		}

		public DateTime NewerDateTime
		{
			get { return _newerDt; }
			set { _newerDt = value; }
		}

		public bool StopExecution
		{
			get { return _stop; }
			set { _stop = value; }
		}

		/// <summary>
		/// Runs the include test first and the others only when it passes. Because &amp;&amp; stops
		/// at the first false, a key that ExcludeMask rejects never has its date string parsed.
		/// </summary>
		public bool CheckKeyName(String keyName, String lastModified)
		{
			//normal result list only gets items that meet both criteria

            bool ret = true;

            if (CheckKeyNameMask(keyName))
            {
                if (CheckExcludeMask(keyName) && IsOlderThan(lastModified) && IsNewerThan(lastModified))
                    ret = true;
                else
                    ret = false;
            }
            else
                ret = false;

			return ret;
		}

        /// <summary>
        /// Returns true when the key may stay, that is, when it matches none of the exclude
        /// patterns. Example in wildcard mode: mask '*.tmp|~*' with key '~a.doc' gives '^.*\.tmp$'
        /// (no match) and '^~.*$' (match), so test becomes false and the key is dropped. A null
        /// mask throws at the Length check.
        /// </summary>
        public bool CheckExcludeMask(String strToCheck)
        {
            string mask = ExcludeMask;

            // An empty mask excludes nothing.
            if (mask.Length == 0)
                return true;

            if (!_regex)
            {
                if (mask.IndexOf('|') != -1)
                {
                    string[] masks = mask.Split('|');
                    bool test = true;

                    foreach (string maskItem in masks)
                    {
                        Regex reg = null;

                        if (_matchCase)
                            reg = new Regex(Wildcard.WildcardToRegex(maskItem));
                        else
                            reg = new Regex(Wildcard.WildcardToRegex(maskItem), RegexOptions.IgnoreCase);

                        test &= !reg.IsMatch(strToCheck);
                    }

                    return test;
                }
                else
                    mask = Wildcard.WildcardToRegex(mask);
            }

            // Reached with a single wildcard mask already converted, or in regex mode with the raw
            // mask. In regex mode a '|' is ordinary alternation, and an invalid pattern makes the
            // Regex constructor throw ArgumentException. Patterns are rebuilt on each call, and
            // nothing is cached between keys.
            Regex r = null;

            if (_matchCase)
                r = new Regex(mask);
            else
                r = new Regex(mask, RegexOptions.IgnoreCase);

            return !r.IsMatch(strToCheck);
        }

        /// <summary>
        /// Mirrors CheckExcludeMask but ORs the pieces, so any one matching mask admits the key.
        /// There is no empty-mask shortcut: in wildcard mode an empty KeyNameMask becomes '^$' and
        /// matches only an empty key, while in regex mode an empty pattern matches every key.
        /// </summary>
        public bool CheckKeyNameMask(String strToCheck)
        {
            string mask = KeyNameMask;

            if (!_regex)
            {
                if (mask.IndexOf('|') != -1)
                {
                    string[] masks = mask.Split('|');
                    bool test = false;

                    foreach (string maskItem in masks)
                    {
                        Regex reg = null;

                        if (_matchCase) 
                            reg = new Regex(Wildcard.WildcardToRegex(maskItem));
                        else 
                            reg = new Regex(Wildcard.WildcardToRegex(maskItem) ,RegexOptions.IgnoreCase);

                        test |= reg.IsMatch(strToCheck);
                    }

                    return test;
                }
                else
                    mask = Wildcard.WildcardToRegex(mask);
            }

            Regex r = null;

            if (_matchCase) 
                r = new Regex(mask);
            else 
                r = new Regex(mask, RegexOptions.IgnoreCase);

            return r.IsMatch(strToCheck);
        }

		/// <summary>
		/// Passes every key while IsOlder is off. Otherwise the key's time is parsed, moved to
		/// local time and compared with OlderDateTime. Only res == 1 fails, so a key exactly at
		/// OlderDateTime passes. Text that cannot be parsed makes Convert.ToDateTime throw
		/// FormatException.
		/// </summary>
		public bool IsOlderThan(String keyDate)
		{
			if (!_isOlder)
				return true;
			else
			{
				//convert keydate from S3 to DateTime

				DateTime dt = Convert.ToDateTime(keyDate).ToLocalTime();

				//compare keydate to target date to determine which is older/newer.

				int res = dt.CompareTo(_olderDt);

				//if result = 0 the dates/times are the same
				//if result = 1 then keydate is newer than _olderDt
				//if result = -1 then keydate is older than _olderDt

				//check for less than

				if (res == 1)
					return false;
				else
					return true;
			}
		}
		
		/// <summary>
		/// The mirror of IsOlderThan, except that only res == 1 passes. With NewerDateTime at
		/// 10:00, a key at 10:00 gives res 0 and is rejected, while a key at 10:01 gives res 1 and
		/// is kept.
		/// </summary>
		public bool IsNewerThan(String keyDate)
		{
			if (!_isNewer)
				return true;
			else
			{
				//convert keydate from S3 to DateTime

				DateTime dt = Convert.ToDateTime(keyDate).ToLocalTime();

				//compare keydate to target date to determine which is older/newer.

				int res = dt.CompareTo(_newerDt);

				//if result = 0 the dates/times are the same
				//if result = 1 then keydate is newer than _newerDt
				//if result = -1 then keydate is older than _newerDt

				//check for greater than

				if (res == 1)
					return true;
				else
					return false;
			}
		}
	}
	#endregion
	#region wildcard
	/// <summary>
	/// A Regex built from a wildcard pattern, so it matches with the same anchored rules the filter
	/// uses.
	/// </summary>
	public class Wildcard : Regex
	{
		public Wildcard(string pattern) : base(WildcardToRegex(pattern))
		{
		}

		public Wildcard(string pattern, RegexOptions options) : base(WildcardToRegex(pattern), options)
		{
		}

		/// <summary>
		/// Builds an anchored pattern: '*' becomes '.*', '?' becomes '.', a backslash makes the
		/// next character literal, and every other character is escaped. Example: 'a?c\*.txt' gives
		/// '^a.c\*\.txt$'. A trailing lone backslash adds nothing, and a null argument throws at
		/// Length.
		/// </summary>
		public static string WildcardToRegex(string wildcard)
		{
			StringBuilder sb = new StringBuilder(wildcard.Length + 8);
			sb.Append("^");
			for(int i = 0; i < wildcard.Length; i++)
			{
				char c = wildcard[i];
				switch(c)
				{
					case '*':
						sb.Append(".*");
						break;
					case '?':
						sb.Append(".");
						break;
					case '\\':
						if(i < wildcard.Length - 1) 
							sb.Append(Regex.Escape(wildcard[++i].ToString()));
						break;
					default:
						sb.Append(Regex.Escape(wildcard[i].ToString()));
						break;
				}
			}
			sb.Append("$");
			return sb.ToString();
		}
	}
	#endregion
}
