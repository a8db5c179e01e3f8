/*
 * Holds the login, password, API key, endpoint, sandbox and default flags and linked ids for one
 * courier account, together with its list of configuration entries. Most setters compare the new
 * value with the stored one and call SetEntityState(Modified, property name) only when they
 * differ, so assigning an equal value leaves the state alone. Id, CourierName,
 * CourierConfiguration and MasterFid are stored without that call, so changing them reports
 * nothing. The constructor starts the configuration list empty.
 */
using TorvoVel.Main.Implementation;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TorvoVel.Shipment.Implementation
{
    public class CourierAccount : WelbelioBusinessObject, ICourierAccount
    {
        private int _id;
        private int _courierId;
        private string _login;
        private string _password;
        private string _apiKey;
        private string _accountName;
        private bool? _sandbox;
        private bool? _defaultAccount;
        private int? _foreignOrganizationId;
        private int? _ftpAccountId;
        private int? _ftpAccountIdSandbox;
        private string _apiUrl;
        private string _courierName;
        private List<CourierConfiguration> _courierConfiguration;
        /// <summary>
        /// OptionalField lets serialized data that lacks this field still deserialize. In that case
        /// the field is left null.
        /// </summary>
        [OptionalField]
        private string _masterFid;

        /// <summary>
        /// Starting with an empty list means readers need no null check until the setter assigns
        /// null.
        /// </summary>
        public CourierAccount()
        {
            this._courierConfiguration = new List<CourierConfiguration>();
        }

        /// <summary>
        /// Unlike most setters here, assigning Id never calls SetEntityState.
        /// </summary>
        public int Id 
        {
            get { return _id; }
            set
            {
                _id = value;
            }                                
        }

        public int CourierId 
        {
            get { return _courierId; }
            set
            {
                // The int comparison means setting the same id again marks nothing modified.
                if (_courierId != value)
                {
                    _courierId = value;
                    SetEntityState(EntityStateType.Modified, nameof(CourierId));
                }
            }                                
        }

        public string Login 
        {
            get { return _login; }
            set
            {
                // String inequality compares content, so assigning an equal string held in a
                // different instance is not a change. Null to "" is a change.
                if (_login != value)
                {
                    _login = value;
                    SetEntityState(EntityStateType.Modified, nameof(Login));
                }
            }                                
        }

        public string Password 
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    SetEntityState(EntityStateType.Modified, nameof(Password));
                }
            }                                
        }

        public string ApiKey 
        {
            get { return _apiKey; }
            set
            {
                if (_apiKey != value)
                {
                    _apiKey = value;
                    SetEntityState(EntityStateType.Modified, nameof(ApiKey));
                }
            }                                
        }

        public string AccountName 
        {
            get { return _accountName; }
            set
            {
                if (_accountName != value)
                {
                    _accountName = value;
                    SetEntityState(EntityStateType.Modified, nameof(AccountName));
                }
            }                                
        }

        public bool? Sandbox 
        {
            get { return _sandbox; }
            set
            {
                // Nullable comparison treats null and false as different. Null to false marks
                // Modified, but false to false does not.
                if (_sandbox != value)
                {
                    _sandbox = value;
                    SetEntityState(EntityStateType.Modified, nameof(Sandbox));
                }
            }                                
        }

        public bool? DefaultAccount 
        {
            get { return _defaultAccount; }
            set
            {
                if (_defaultAccount != value)
                {
                    _defaultAccount = value;
                    SetEntityState(EntityStateType.Modified, nameof(DefaultAccount));
                }
            }                                
        }

        public int? ForeignOrganizationId 
        {
            get { return _foreignOrganizationId; }
            set
            {
                // Null and 0 differ here, so clearing the id after setting it to 0 is reported as
                // a change.
                if (_foreignOrganizationId != value)
                {
                    _foreignOrganizationId = value;
                    SetEntityState(EntityStateType.Modified, nameof(ForeignOrganizationId));
                }
            }                                
        }

        public int? FtpAccountId 
        {
            get { return _ftpAccountId; }
            set
            {
                if (_ftpAccountId != value)
                {
                    _ftpAccountId = value;
                    SetEntityState(EntityStateType.Modified, nameof(FtpAccountId));
                }
            }                                
        }

        public int? FtpAccountIdSandbox 
        {
            get { return _ftpAccountIdSandbox; }
            set
            {
                if (_ftpAccountIdSandbox != value)
                {
                    _ftpAccountIdSandbox = value;
                    SetEntityState(EntityStateType.Modified, nameof(FtpAccountIdSandbox));
                }
            }                                
        }

        public string ApiUrl 
        {
            get { return _apiUrl; }
            set
            {
                if (_apiUrl != value)
                {
                    _apiUrl = value;
                    SetEntityState(EntityStateType.Modified, nameof(ApiUrl));
                }
            }                                
        }

         /// <summary>
         /// CourierName is assigned without change tracking.
         /// </summary>
         public string CourierName 
        {
            get { return _courierName; }
            set
            {
                _courierName = value;
            }                                
        }

        /// <summary>
        /// The setter replaces the whole list reference without tracking, and it accepts null.
        /// </summary>
        public List<CourierConfiguration> CourierConfiguration
        {
            get
            {
                return _courierConfiguration;
            }
            set
            {
                _courierConfiguration = value;
            }
        }

        /// <summary>
        /// Assigned without change tracking.
        /// </summary>
        public string MasterFid
        {
            get { return _masterFid; }
            set
            {
                _masterFid = value;
            }
        }
    }
}
