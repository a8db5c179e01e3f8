using TorvoVel.Enums;
using TorvoVel.Main.Implementation;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorvoVel.Attribute.Implementation
{
	/// <summary>
	/// Klasa cechy
	/// </summary>
	[Serializable]
	[KnownType(typeof(AttributeClassValue))]
	public class AttributeClass : WelbelioBusinessObject, IAttributeClass
	{
		#region Properties

		[OptionalField]
		public Nullable<int> _categoryId;
		/// <summary>
		/// Id Kategorii
		/// </summary>
		public Nullable<int> CategoryId
		{
			get
			{
				return this._categoryId;
			}
			set
			{
				this._categoryId = value;
			}
		}

		/// <summary>
		/// Ścieżka kategorii cechy
		/// </summary>
		public string CategoryPath { get; set; }

		/// <summary>
		/// (enum) Typ cechy
		/// </summary>
		public Nullable<AttributeClassTypes> ClassType
		{
			// Null ClassTypeId gives null; any other number is cast without checking that it is a
			// defined enum member.
			get
			{
				var value = this.ClassTypeId;
				if (value == null) return null;
				return (AttributeClassTypes)value;
			}
			// Stores only the integer id, so ClassType and ClassTypeId always agree.
			set
			{
				Nullable<int> v = null;
				if (value != null) v = (int)value;
				this.ClassTypeId = v;
			}
		}

		/// <summary>
		/// Numer typu cechy
		/// </summary>
		public int? ClassTypeId { get; set; }

		public string _description;
		/// <summary>
		/// Opis
		/// </summary>
		public string Description
		{
			get
			{
				return this._description;
			}
			set
			{
				// Marks Modified before storing and on every assignment, even when the value is
				// unchanged.
				this.SetEntityState(EntityStateType.Modified, "Description");
				this._description = value;
			}
		}

		/// <summary>
		/// Numer obcy cechy
		/// </summary>
		public Nullable<long> ForeignId { get; set; }

		/// <summary>
		/// Kod cechy obcy
		/// </summary>
		public string ForeignCode { get; set; }

		/// <summary>
		/// Numer cechy z którego jest kopiowana
		/// </summary>
		public Nullable<long> ForeignParentId { get; set; }

		/// <summary>
		/// Numer cechy
		/// </summary>
		public Nullable<int> Id { get; set; }

		/// <summary>
		/// Czy wyświetlać pole tekstowe liniowo czy w oknie z listwami prztwałaniami
		/// </summary>
		public bool IsTextMultiline { get; set; }

		/// <summary>
		/// Numer konta modułu, w kontekście którego została cecha zdefiniowana
		/// </summary>
		public Nullable<int> ModuleAccountId { get; set; }

		/// <summary>
		/// Czy cecha może mieć wiele wartości
		/// </summary>
		public bool Multivalued { get; set; }

		/// <summary>
		/// Nazwa cechy
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Lista wartości
		/// </summary>
		public List<object> ValueList { get; set; }

		/// <summary>
		/// Lista id
		/// </summary>
		public List<object> KeyList { get; set; }

		public List<object> CodeList { get; set; }


		/// <summary>
		/// Czy cecha jest wymagana przy wypełnianiu towaru
		/// </summary>
		[OptionalField]
		public bool _isRequired;
		public bool IsRequired
		{
			get
			{
				return this._isRequired;
			}
			set
			{
				this.SetEntityState(EntityStateType.Modified, "IsRequired");
				this._isRequired = value;
			}
		}

		/// <summary>
		/// Kod cechy (unikatowy)
		/// </summary>
		public string Code { get; set; }
		#endregion

		#region Deklaracje pól

		private List<IAttributeClassValue> _attributeClassValueList;

		[OptionalField]
		public Nullable<bool> _allowNewValue;

		/// <summary>
		/// Definiuje czy dla danej cechy podpowiedzi ze słownika mogą zostać uzupełnione przez użytkownika czy nie
		/// </summary>
		public Nullable<bool> AllowNewValue
        {
			get
            {
				return _allowNewValue;
			}
			set
            {
				_allowNewValue = value;
			}
		}

		/// <summary>
		/// Czy typ cechy to tekstowy (tekst, lista albo zapytanie)a nie typu numeryczny, data, TAK/NIE
		/// </summary>
		public bool IsTextType
		{
			// Only text, list and SQL types count as text; a null ClassType gives false.
			get
			{
				return ClassType == AttributeClassTypes.text || ClassType == AttributeClassTypes.list
					|| ClassType == AttributeClassTypes.SQL;
			}
		}
		
		/// <summary>
		/// Lista wartości
		/// </summary>
		public List<IAttributeClassValue> AttributeClassValueList
		{
			// Created lazily, so callers never get null even after the property is set to null.
			get
			{
				if (_attributeClassValueList == null)
				{
					_attributeClassValueList = new List<IAttributeClassValue>();
				}
				return _attributeClassValueList;
			}
			set { _attributeClassValueList = value; }
		}

		[OptionalField]
		Nullable<int> _sourceId;
		/// <summary>
		/// Identyfikator źródła cech
		/// </summary>
		public Nullable<int> SourceId
		{
			get { return _sourceId; }
			set { _sourceId = value; }
		}

		[OptionalField]
		Nullable<int> _autoOnDocumentTypeId;
		public Nullable<int> AutoOnDocumentTypeId
		{
			get
			{
				return this._autoOnDocumentTypeId;
			}
			set
			{
				// The change is flagged only when the id differs; the AutoOnDocumentType setter
				// passes through here, so it follows the same rule.
				if (value != this._autoOnDocumentTypeId)
				{
					this.SetEntityState(EntityStateType.Modified, "AutoOnDocumentTypeId");
				}
				this._autoOnDocumentTypeId = value;
			}
		}

		/// <summary>
		/// Casts the stored id to DocumentStorageTypes without checking it is a defined member.
		/// </summary>
		public Nullable<DocumentStorageTypes> AutoOnDocumentType
		{
			get
			{
				var value = this.AutoOnDocumentTypeId;
				if (value == null) return null;
				return (DocumentStorageTypes)value;
			}
			set
			{
				Nullable<int> v = null;
				if (value != null) v = (int)value;
				this.AutoOnDocumentTypeId = v;
			}
		}

		[OptionalField]
		private string _sourceName;
		public string SourceName
		{
			get
			{
				return this._sourceName;
			}
			set
			{
				this._sourceName = value;
			}
		}

		[OptionalField]
		private Nullable<int> _requiredOnDocumentMask;
		/// <summary>
		/// Wymagana na dokumentach (DocumentStorageTypes)
		/// </summary>
		public Nullable<int> RequiredOnDocumentMask
		{
			get
			{
				return this._requiredOnDocumentMask;
			}
			set
			{
				// Holds a bit mask of document types, checked against the stored value so that an
				// unchanged mask is not flagged.
				if (value != this._requiredOnDocumentMask)
				{
					this.SetEntityState(EntityStateType.Modified, "RequiredOnDocumentMask");
				}
				this._requiredOnDocumentMask = value;
			}
		}
		#endregion

	}
}
