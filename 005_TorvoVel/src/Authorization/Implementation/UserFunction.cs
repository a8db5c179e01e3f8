/*
 * Describes a program function as a change-tracked business object. Name, Number,
 * ApplyConditionSql and IsActive call SetEntityState with Modified only when the assigned value
 * differs from the current one, so repeating an identical assignment leaves the state alone. Id is
 * a plain auto-property and is not tracked.
 */
using TorvoVel.Main.Implementation;
using System.Runtime.Serialization;

namespace TorvoVel.Authorization.Implementation
{
	/// <summary>
	/// Funkcja programu
	/// </summary>
	public class UserFunction : WelbelioBusinessObject, IUserFunction
	{
		/// <inheritdoc/>
		public int Id { get; set; }

		/// <summary>
		/// OptionalField lets older serialized data load. Because these backing fields are public,
		/// writing them directly skips the Modified tracking done by the properties.
		/// </summary>
		[OptionalField]
		public string _name;
		/// <inheritdoc/>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				if (_name != value)
				{
					_name = value;
					SetEntityState(EntityStateType.Modified, "Name");
				}
			}
		}

		[OptionalField]
		public int _number;
		/// <inheritdoc/>
		public int Number
		{
			get
			{
				return _number;
			}
			set
			{
				if (_number != value)
				{
					_number = value;
					SetEntityState(EntityStateType.Modified, "Number");
				}
			}
		}

		[OptionalField]
		public string _applyConditionSql;
		/// <inheritdoc/>
		public string ApplyConditionSql
		{
			get
			{
				return _applyConditionSql;
			}
			set
			{
				if (_applyConditionSql != value)
				{
					_applyConditionSql = value;
					SetEntityState(EntityStateType.Modified, "ApplyConditionSql");
				}
			}
		}

		[OptionalField]
		public bool _isActive;
		/// <inheritdoc/>
		public bool IsActive
		{
			get
			{
				return _isActive;
			}
			set
			{
				if (_isActive != value)
				{
					_isActive = value;
					SetEntityState(EntityStateType.Modified, "IsActive");
				}
			}
		}
	}
}
