// Stands in for SecureBlackbox's SBUtils unit: the licence key call and the string list of store names.
using System;
using System.Collections.Generic;

namespace SBUtils
{
    public static class __Global
    {
        /// <summary>
        /// SecureBlackbox's licence check. This stand-in holds no key of the maker's and takes none: every key is
        /// refused, as an unlicensed copy would be, so nothing behind the check runs.
        /// </summary>
        public static void SetLicenseKey(string key)
        {
            throw new InvalidOperationException("SecureBlackbox licence key refused: no licence is available to this build.");
        }
    }

    /// <summary>A list of strings, changed between BeginUpdate and EndUpdate.</summary>
    public class TElStringList
    {
        private readonly List<string> m_Items = new List<string>();

        public int Count
        {
            get { return m_Items.Count; }
        }

        public string this[int index]
        {
            get { return m_Items[index]; }
        }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public void Clear()
        {
            m_Items.Clear();
        }

        public int Add(string value)
        {
            m_Items.Add(value);
            return m_Items.Count - 1;
        }
    }
}
