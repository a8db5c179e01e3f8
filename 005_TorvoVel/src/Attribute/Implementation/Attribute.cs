/*
 * Holds one attribute entry as a serializable value object, with raw text in Value and typed
 * values in ValueObject. ValueInt, ValueDecimal, ValueDateTime and ValueBoolean all share the one
 * ValueObject slot, so setting any of them replaces what another stored. Each of those getters
 * returns null unless the stored object has its exact type. ValueDisplay then builds a printable
 * form from whichever of ValueObject or Value is filled.
 */
using TorvoVel.Main.Implementation;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorvoVel.Attribute.Implementation
{
	[Serializable]
	public class Attribute : IAttribute
	{
		/// <summary>
		/// OptionalField lets streams serialized without this field still load; the field is then
		/// left null.
		/// </summary>
		[OptionalField]
		private Nullable<int> _sourceId;
		[OptionalField]
		private string _sourceName;

		public Nullable<int> Id { get; set; }
		public Nullable<int> ForeignId { get; set; }
		public string Code { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string Value { get; set; }
		public Nullable<int> ClassId { get; set; }
		public Object ValueObject { get; set; }
		public int ObjectId { get; set; }
		public int ObjectType { get; set; }

		#region Gettery, settery
		public string ValueText
		{
			get
			{
				return this.Value;
			}
			set
			{
				this.Value = value;
			}
		}

		public Nullable<Int32> ValueInt
		{
			get
			{
				// Only a boxed Int32 matches, so a boxed long 5 or decimal 5m gives null, not 5.
				if (this.ValueObject != null && this.ValueObject is Int32)
					return (Int32)this.ValueObject;
				else
					return null;
			}
			set
			{
				// Assigning null sets ValueObject to null, which clears any typed value stored
				// through the other accessors.
				this.ValueObject = value;
			}
		}

		public Nullable<Decimal> ValueDecimal
		{
			get
			{
				if (this.ValueObject != null && this.ValueObject is Decimal)
					return (Decimal)this.ValueObject;
				else
					return null;
			}
			set
			{
				this.ValueObject = value;
			}
		}

		public Nullable<DateTime> ValueDateTime
		{
			get
			{
				if (this.ValueObject != null && this.ValueObject is DateTime)
					return (DateTime)this.ValueObject;
				else
					return null;
			}
			set
			{
				this.ValueObject = value;
			}
		}

		public Nullable<Boolean> ValueBoolean
		{
			get
			{
				if (this.ValueObject != null && this.ValueObject is Boolean)
					return (Boolean)this.ValueObject;
				else
					return null;
			}
			set
			{
				this.ValueObject = value;
			}
		}

		public String ValueDisplay
		{
			get
			{
				// Decimal is checked first, so 1.50000m prints as 1.5 and 2.123456m as 2.1235,
				// rounded to four decimals.
				if (this.ValueObject as Decimal? != null)
				{
					return ((Decimal)this.ValueObject).ToString("0.####"); //do 4 miejsc po przecinku
				}
				else if (this.ValueObject as Boolean? != null)
				{
					var value = (Boolean)this.ValueObject;
					return value ? "TAK" : "NIE";
				}
				else if (ValueObject != null && string.IsNullOrWhiteSpace(Value))
				{
					return ValueObject.ToString();
				}
				else
				{
					return this.Value;
				}
			}
		}

		public string ForeignCode { get; set; }


		public List<Object> ValueList { get; set; }

		public string ValueCode { get; set; }

		public Nullable<Int32> SourceId
		{
			get { return _sourceId; }
			set { _sourceId = value; }
		}

		public string SourceName
		{
			get { return _sourceName; }
			set { _sourceName = value; }
		}
		#endregion

		/// <summary>
		/// Sets only Code and Value, so ValueObject and the nullable ids stay null and ObjectId and
		/// ObjectType stay 0.
		/// </summary>
		public static Attribute CreateNew(string code, string value)
		{
			var attribute = new Attribute
			{
				Code = code,
				Value = value
			};

			return attribute;
		}
	}
}
