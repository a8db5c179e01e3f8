/*
 * Packs a rule's name, pattern and description into one string and parses it back. The name and
 * the pattern are each prefixed by their length, which is in turn prefixed by the digit count of
 * that length.
 */
using Optima.Common.View.WinForms.Settings.Customization;
using System;

namespace Optima.Common.View.WinForms.Settings.Additional
{
	public class RegExpSettingsItem
	{
		#region variables
		private string name;
		private string reg;
		private string desc;
		#endregion

		#region Constructor
		public RegExpSettingsItem()
		{
			this.name = string.Empty;
			this.reg = string.Empty;
			this.desc = string.Empty;
		}

		public RegExpSettingsItem(string name, string reg, string desc)
		{
			this.name = string.Empty;
			this.reg = string.Empty;
			this.desc = string.Empty;

			this.name = name;
			this.reg  = reg;
			this.desc = desc;
		}

		public RegExpSettingsItem(string value)
		{
			this.name = string.Empty;
			this.reg = string.Empty;
			this.desc = string.Empty;
			this.Value = value;
		}
		#endregion

		#region get/set properties
		/// <summary>
		/// Example: name "ab", pattern "\d+" and description "x" give "1" + "2" + "ab" + "1" + "3"
		/// + "\d+" + "x", which is "12ab13\d+x". The description needs no prefix because it is the
		/// rest of the string.
		/// </summary>
		public string Value
		{
			get
			{
				string nameLen = this.name.Length.ToString();
				string regLen = this.reg.Length.ToString(); 

				return nameLen.Length.ToString() + nameLen + this.name +
					   regLen.Length.ToString() + regLen + this.reg +
					   this.desc;
			}
			// Reads the digit count, the length and the text for the name, then does the same for
			// the pattern, then keeps the remainder as the description; an empty string clears all
			// three fields. A null value, or one that does not follow the format, makes indexing,
			// Int32.Parse or Substring throw.
			set
			{
				if (value == string.Empty)
				{
					this.name = string.Empty;
					this.reg = string.Empty;
					this.desc = string.Empty;
				}
				else
				{
					int nameLenLen = Int32.Parse(value[0].ToString());
					int nameLen = Int32.Parse(value.Substring(1, nameLenLen));
					this.name = value.Substring(1 + nameLenLen, nameLen);

					int pos = 1 + nameLenLen + nameLen;

					int regLenLen = Int32.Parse(value[pos].ToString());
					int regLen = Int32.Parse(value.Substring(pos + 1, regLenLen));
					this.reg = value.Substring(pos + 1 + regLenLen, regLen);

					this.desc = value.Substring(pos + 1 + regLenLen + regLen);

				}
			}
		}

		public string Name { get { return this.name; } set { this.name = value; } }		
		
		public string Reg { get { return this.reg; } set { this.reg = value; } }
		
		public string Desc { get { return this.desc; } set { this.desc = value; } }
		#endregion

		/// <summary>
		/// Shows the rule by its name only.
		/// </summary>
		public override string ToString()
		{
			return this.name;
		}
	}
}
