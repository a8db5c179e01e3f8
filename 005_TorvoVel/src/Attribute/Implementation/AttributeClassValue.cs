/*
 * Represents one dictionary entry of an attribute class as a business object. Only Value reports
 * changes: its setter stores the value and then marks it Modified, even when the new value equals
 * the old one.
 */
using TorvoVel.Main.Implementation;
using System;

namespace TorvoVel.Attribute.Implementation
{
	/// <summary>
	/// Klasa dla słownika cechy
	/// </summary>
	[Serializable]
	public class AttributeClassValue : WelbelioBusinessObject, IAttributeClassValue
	{
		#region Pola
		
		public Nullable<int> AttributeClassId { get; set; }
		
		public Nullable<int> ForeignId { get; set; }
		
		public Nullable<int> Id { get; set; }
		
		string _value;
		public string Value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
				this.SetEntityState(TorvoVel.Main.Implementation.WelbelioBusinessObject.EntityStateType.Modified, "Value");
			}
		}
		#endregion
	}
}
