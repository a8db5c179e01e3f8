// Stands in for DevExpress.Utils.Localization: a localizer per product, giving the text for each string id
// (the English text built from the id's name; a subclass may give other texts).
using System;
using System.Collections.Generic;
using System.Text;

namespace DevExpress.Utils.Localization
{
    public abstract partial class XtraLocalizer<T> where T : struct
    {
        private readonly Dictionary<T, string> strings = new Dictionary<T, string>();

        protected XtraLocalizer() { PopulateStringTable(); }

        public virtual string Language => "English";

        protected virtual void PopulateStringTable()
        {
            foreach (T id in Enum.GetValues(typeof(T))) AddString(id, SplitWords(id.ToString()));
        }
        protected void AddString(T id, string text) => strings[id] = text;
        public virtual string GetLocalizedString(T id) => strings.TryGetValue(id, out var s) ? s : id.ToString();

        /// <summary>"TextEditMenuCopy" -> "Text Edit Menu Copy".</summary>
        protected static string SplitWords(string name)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1])) sb.Append(' ');
                sb.Append(name[i]);
            }
            return sb.ToString();
        }
    }
}
