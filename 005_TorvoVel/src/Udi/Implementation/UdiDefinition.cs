/*
 * Business objects for UDI settings: UdiLotFeatureMap pairs an article lot feature code with a
 * qualifier and belongs to a definition through UdiDefinitionId, while UdiDefinition holds the
 * date, lot, serial and GTIN qualifiers, their required levels and its collection of maps. Each
 * tracked setter first compares the new value with the current one, calls SetEntityState only on a
 * real change, and then stores the value. Id and the mapping collection are plain properties and
 * are never tracked.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using TorvoVel.Main.Implementation;

namespace TorvoVel.Udi.Implementation
{
	public class UdiLotFeatureMap : WelbelioBusinessObject, IUdiLotFeatureMap
	{
		#region Members

		private int _udiDefinitionId;

		private string _articleLotFeatureCode;

		private string _qualifier;

		#endregion

		#region Properties

		public int Id { get; set; }

		public int UdiDefinitionId
		{
			get { return this._udiDefinitionId; }
			set
			{
				// The check must run before the assignment, because afterwards the field already
				// equals value and no change would be seen; assigning the same value twice marks
				// nothing.
				if(value != this._udiDefinitionId)
				{
					SetEntityState(EntityStateType.Modified, "UdiDefinitionId");
				}
				this._udiDefinitionId = value;
			}
		}

		public string ArticleLotFeatureCode
		{
			get { return this._articleLotFeatureCode; }
			set
			{
				// String != compares contents, so a different string object with the same text is
				// not a change, while going from null to an empty string is.
				if(value != this._articleLotFeatureCode)
				{
					SetEntityState(EntityStateType.Modified, "ArticleLotFeatureCode");
				}
				this._articleLotFeatureCode = value;
			}
		}

		public string Qualifier
		{
			get { return this._qualifier; }
			set
			{
				if(value != this._qualifier)
				{
					SetEntityState(EntityStateType.Modified, "Qualifier");
				}
				this._qualifier = value;
			}
		}

		/// <summary>
		/// With code LOT and qualifier 10 this gives "LOT: 10"; a null part concatenates as empty,
		/// so a missing code gives ": 10".
		/// </summary>
		public string DisplayText => ArticleLotFeatureCode + @": " + Qualifier;

		#endregion
	}
	public class UdiDefinition : WelbelioBusinessObject, IUdiDefinition
	{
		#region Properties

		/// <summary>
		/// Plain property, so assigning an Id does not mark the definition modified.
		/// </summary>
		public int Id { get; set; }

		private string _name;

		public string Name
		{
			get { return this._name; }
			set
			{
				if(value != this._name)
				{
					SetEntityState(EntityStateType.Modified, "Name");
				}
				this._name = value;
			}
		}

		private bool _isActive;

		public bool IsActive
		{
			get { return this._isActive; }
			set
			{
				if(value != this._isActive)
				{
					SetEntityState(EntityStateType.Modified, "IsActive");
				}
				this._isActive = value;
			}
		}

		private string _productionDateQualifier;

		public string ProductionDateQualifier
		{
			get { return this._productionDateQualifier; }
			set
			{
				if(value != this._productionDateQualifier)
				{
					SetEntityState(EntityStateType.Modified, "ProductionDateQualifier");
				}
				this._productionDateQualifier = value;
			}
		}

		private string _expirationDateQualifier;

		public string ExpirationDateQualifier
		{
			get { return this._expirationDateQualifier; }
			set
			{
				if(value != this._expirationDateQualifier)
				{
					SetEntityState(EntityStateType.Modified, "ExpirationDateQualifier");
				}
				this._expirationDateQualifier = value;
			}
		}

		private string _lotNumberQualifier;

		public string LotNumberQualifier
		{
			get { return this._lotNumberQualifier; }
			set
			{
				if(value != this._lotNumberQualifier)
				{
					SetEntityState(EntityStateType.Modified, "LotNumberQualifier");
				}
				this._lotNumberQualifier = value;
			}
		}

		private string _serialNumberQualifier;

		public string SerialNumberQualifier
		{
			get { return this._serialNumberQualifier; }
			set
			{
				if(value != this._serialNumberQualifier)
				{
					SetEntityState(EntityStateType.Modified, "SerialNumberQualifier");
				}
				this._serialNumberQualifier = value;
			}
		}

		private string _gtinQualifier;

		public string GtinQualifier
		{
			get { return this._gtinQualifier; }
			set
			{
				if(value != this._gtinQualifier)
				{
					SetEntityState(EntityStateType.Modified, "GtinQualifier");
				}
				this._gtinQualifier = value;
			}
		}

		/// <summary>
		/// Replacing or editing this collection reports no state change.
		/// </summary>
		public ICollection<IUdiLotFeatureMap> UdiFeatureMapping { get; set; }

		/// <summary>
		/// When missing from older serialized data this loads as null, so setting it to 0 later
		/// counts as a change because null and 0 differ.
		/// </summary>
		[OptionalField] private int? _productionDateRequired;

		public int? ProductionDateRequired
		{
			get { return this._productionDateRequired; }
			set
			{
				// Lifted comparison: null against a value is unequal and two nulls are equal, so
				// only a real change marks the property.
				if(value != this._productionDateRequired)
				{
					SetEntityState(EntityStateType.Modified, "ProductionDateRequired");
				}
				this._productionDateRequired = value;
			}
		}

		[OptionalField] private int? _expirationDateRequired;

		public int? ExpirationDateRequired
		{
			get { return this._expirationDateRequired; }
			set
			{
				if(value != this._expirationDateRequired)
				{
					SetEntityState(EntityStateType.Modified, "ExpirationDateRequired");
				}
				this._expirationDateRequired = value;
			}
		}

		[OptionalField] private int? _lotNumberRequired;

		public int? LotNumberRequired
		{
			get { return this._lotNumberRequired; }
			set
			{
				if(value != this._lotNumberRequired)
				{
					SetEntityState(EntityStateType.Modified, "LotNumberRequired");
				}
				this._lotNumberRequired = value;
			}
		}

		[OptionalField] private int? _serialNumberRequired;

		public int? SerialNumberRequired
		{
			get { return this._serialNumberRequired; }
			set
			{
				if(value != this._serialNumberRequired)
				{
					SetEntityState(EntityStateType.Modified, "SerialNumberRequired");
				}
				this._serialNumberRequired = value;
			}
		}

		#endregion
	}
}
