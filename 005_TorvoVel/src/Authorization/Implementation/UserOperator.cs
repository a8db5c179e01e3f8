/*
 * Holds an operator account as a serializable business object. Each property setter stores the
 * value and then calls SetEntityState with Modified and a property name. Unlike UserFunction, no
 * setter compares against the old value, so assigning the same value, including Id, still marks
 * the object modified. Password and PasswordHashed are separate fields, and nothing here derives
 * one from the other.
 */
using TorvoVel.Main.Implementation;
using System;
using System.Runtime.Serialization;

namespace TorvoVel.Authorization.Implementation
{
	[Serializable]
	public class UserOperator : WelbelioBusinessObject, IUserOperator
	{
		private int _id;
		/// <inheritdoc/>
		public int Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
				SetEntityState(EntityStateType.Modified, "Id");
			}
		}
		private string _login;
		/// <inheritdoc/>
		public string Login
		{
			get
			{
				return _login;
			}
			set
			{
				_login = value;
				SetEntityState(EntityStateType.Modified, "Login");
			}
		}
		private string _password;
		/// <inheritdoc/>
		public string Password
		{
			get
			{
				return _password;
			}
			set
			{
				_password = value;
				SetEntityState(EntityStateType.Modified, "Password");
			}
		}
		private string _passwordHashed;
		/// <inheritdoc/>
		public string PasswordHashed
		{
			get
			{
				return _passwordHashed;
			}
			set
			{
				_passwordHashed = value;
				SetEntityState(EntityStateType.Modified, "PasswordHashed");
			}
		}
		private string _name;
		/// <inheritdoc/>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
				SetEntityState(EntityStateType.Modified, "Name");
			}
		}
		private string _surname;
		/// <inheritdoc/>
		public string Surname
		{
			get
			{
				return _surname;
			}
			set
			{
				_surname = value;
				SetEntityState(EntityStateType.Modified, "Surname");
			}
		}
		private int role;
		/// <inheritdoc/>
		public int Role
		{
			get
			{
				return role;
			}
			set
			{
				role = value;
				SetEntityState(EntityStateType.Modified, "Role");
			}
		}
		private int _functionId;
		/// <inheritdoc/>
		public int FunctionId
		{
			get
			{
				return _functionId;
			}
			set
			{
				_functionId = value;
				// The name reported here is "Function", not "FunctionId", so code that looks up
				// changed properties by name must use that string.
				SetEntityState(EntityStateType.Modified, "Function");
			}
		}
		/// <summary>
		/// Nullable, so null means no mask is set, which is distinct from a mask of 0.
		/// </summary>
		private Nullable<int> _functionMask;
		/// <inheritdoc/>
		public Nullable<int> FunctionMask
		{
			get
			{
				return _functionMask;
			}
			set
			{
				_functionMask = value;
				SetEntityState(EntityStateType.Modified, "FunctionMask");
			}
		}
		private Nullable<bool> _isActive;
		/// <inheritdoc/>
		public Nullable<bool> IsActive
		{
			get
			{
				return _isActive;
			}
			set
			{
				_isActive = value;
				SetEntityState(EntityStateType.Modified, "IsActive");
			}
		}

		private Nullable<int> _profileId;
		/// <inheritdoc/>
		public Nullable<int> ProfileId
		{
			get
			{
				return _profileId;
			}
			set
			{
				_profileId = value;
				SetEntityState(EntityStateType.Modified, "ProfileId");
			}
		}

		private string _profileCode;
		/// <inheritdoc/>
		public string ProfileCode
		{
			get
			{
				return _profileCode;
			}
			set
			{
				_profileCode = value;
				SetEntityState(EntityStateType.Modified, "ProfileCode");
			}
		}

		/// <summary>
		/// This is the only field here marked optional. Data serialized without it loads with null,
		/// while the other fields must be present in the stream.
		/// </summary>
		[OptionalField]
		private string _fUserId;
		/// <inheritdoc/>
		public string FUserId
		{
			get
			{
				return _fUserId;
			}
			set
			{
				_fUserId = value;
				SetEntityState(EntityStateType.Modified, "FUserId");
			}
		}
	}
}
