/*
 * Extends the operator account with WMS settings: default warehouse, scan and realization modes,
 * printer, PIN data, refresh token and the last authorization response. The setters for
 * operational settings mark the object Modified through SetEntityState. RefreshToken, PIN,
 * PINHashed, PINReleaseDate, UserLanguage and AuthorizationDetails are plain stores that leave the
 * entity state unchanged, so editing only those does not flag the object. The KnownType attributes
 * let a data contract serializer handle the concrete AuthorizationResponse behind the
 * interface-typed AuthorizationDetails.
 */
using TorvoVel.Main.Implementation;
using System;
using System.Runtime.Serialization;

namespace TorvoVel.Authorization.Implementation
{
	[KnownType(typeof(AuthorizationResponse))]
	[KnownType(typeof(string))]
	public class UserOperatorWMS : UserOperator, IUserOperatorWMS
	{
		private int? _defaultWarehouseId;

		/// <inheritdoc/>
		public int? DefaultWarehouseId
		{
			get { return _defaultWarehouseId; }
			set 
			{
				_defaultWarehouseId = value;
				SetEntityState(EntityStateType.Modified, "DefaultWarehouseId");
			}
		}

		private int? _realizationMode;
		/// <inheritdoc/>
		public int? RealizationMode
		{
			get { return _realizationMode; }
			set 
			{
				_realizationMode = value;
				SetEntityState(EntityStateType.Modified, "RealizationMode");
			}
		}

		private int? _scanMode;
		/// <inheritdoc/>
		public int? ScanMode
		{
			get { return _scanMode; }
			set 
			{
				_scanMode = value;
				SetEntityState(EntityStateType.Modified, "ScanMode");
			}
		}

		/// <summary>
		/// ScanMode, ScanMode2 and their two Restriction flags each have their own setter, and each
		/// setter reports its own property name.
		/// </summary>
		private int? _scanMode2;
		/// <inheritdoc/>
		public int? ScanMode2
		{
			get { return _scanMode2; }
			set 
			{
				_scanMode2 = value;
				SetEntityState(EntityStateType.Modified, "ScanMode2");
			}
		}

		/// <summary>
		/// The warehouse code is stored independently of DefaultWarehouseId; setting one does not
		/// update the other.
		/// </summary>
		private string _defaultWarehouseCode;
		/// <inheritdoc/>
		public string DefaultWarehouseCode
		{
			get { return _defaultWarehouseCode; }
			set 
			{ 
				_defaultWarehouseCode = value;
				SetEntityState(EntityStateType.Modified, "DefaultWarehouseCode");
			}
		}

		private string _defaultPrinter;
		/// <inheritdoc/>
		public string DefaultPrinter
		{
			get { return _defaultPrinter; }
			set 
			{ 
				_defaultPrinter = value;
				SetEntityState(EntityStateType.Modified, "DefaultPrinter");
			}
		}

		/// <summary>
		/// Like the other tracked setters, this one marks the object Modified on every assignment,
		/// even when the value is unchanged.
		/// </summary>
		private bool _generateVerifications;
		public bool GenerateVerifications
		{
			get { return _generateVerifications; }
			set 
			{
				_generateVerifications = value;
				SetEntityState(EntityStateType.Modified, "GenerateVerifications");
			}
		}

		[OptionalField]
		private string _refreshToken;
		/// <inheritdoc/>
		public string RefreshToken
		{
			get { return _refreshToken; }
			set { _refreshToken = value; }
		}
		[OptionalField]
		private string _pin;
		/// <inheritdoc/>
		public string PIN
		{
			get { return _pin; }
			set { _pin = value; }
		}

		[OptionalField]
		private string _pinHashed;
		/// <inheritdoc/>
		public string PINHashed
		{
			get { return _pinHashed; }
			set { _pinHashed = value; }
		}

		/// <summary>
		/// Nullable, so null means no release date is recorded.
		/// </summary>
		[OptionalField]
		private DateTime? _pinReleaseDate;
		/// <inheritdoc/>
		public DateTime? PINReleaseDate
		{
			get { return _pinReleaseDate; }
			set { _pinReleaseDate = value; }
		}

		/// <inheritdoc/>
		public IAuthorizationResponse AuthorizationDetails { get; set; }

		private bool _scanModeRestriction;
		/// <inheritdoc/>
		public bool ScanModeRestriction
		{
			get { return _scanModeRestriction; }
			set
			{
				_scanModeRestriction = value;
				SetEntityState(EntityStateType.Modified, "ScanModeRestriction");
			}
		}

		private bool _scanMode2Restriction;

		public bool ScanMode2Restriction
		{
			get { return _scanMode2Restriction; }
			set
			{
				_scanMode2Restriction = value;
				SetEntityState(EntityStateType.Modified, "ScanMode2Restriction");
			}
		}

		/// <summary>
		/// A stored flag set from outside; nothing in this class computes it from
		/// Auth0AppMetadata.IsWmsSuperUser.
		/// </summary>
		[OptionalField]
		private bool _isSuperUser;
		public bool IsSuperUser
		{
			get { return _isSuperUser; }
			set
			{
				_isSuperUser = value;
				SetEntityState(EntityStateType.Modified, "IsSuperUser");
			}
		}

		[OptionalField]
		private string _userLanguage;
		public string UserLanguage
		{
			get { return _userLanguage; }
			set { _userLanguage = value; }
		}

		/// <summary>
		/// Tracked like the operational settings, so toggling it marks the object Modified.
		/// </summary>
		[OptionalField]
		private bool _ignoreVolumeExceeded;
		public bool IgnoreVolumeExceeded
		{
			get { return _ignoreVolumeExceeded; }
			set 
			{
				_ignoreVolumeExceeded = value;
				SetEntityState(EntityStateType.Modified, "IgnoreVolumeExceeded");
			}
		}
	}
}
