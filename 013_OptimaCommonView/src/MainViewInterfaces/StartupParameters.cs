/*
 * Turns program arguments into login and startup settings: user, password, company, HaspServer,
 * procedure ids, a procedure parameter and a show-login flag. The array constructor tokenizes the
 * arguments into a StringDictionary through CommandLineParameters. It then runs each known
 * CommandLineParameter against that dictionary, and each key found triggers a Parse callback that
 * writes one field. The parameterless constructor skips parsing and leaves everything to the
 * setters. Derived flags such as CanTryAutoLogin and CanTrySilentLogin combine these values.
 */
namespace Optima.Common.View.MainViewInterfaces
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Linq;
	using System.Text.RegularExpressions;
	using Helpers;
	using Optima.Common.Helpers;
	using log4net;

	public class StartupParameters
	{
		#region Fields

		private static readonly ILog _log = LogManager.GetLogger(typeof(StartupParameters));

		/// <summary>
		/// Accepts a procid value if it contains at least one letter, digit or underscore anywhere,
		/// since IsMatch is not anchored.
		/// </summary>
		private static readonly Regex _procidRegex = new Regex(@"[\d\w_]+", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		/// <summary>
		/// Parsing adds at most one id, because the dictionary keeps one value per key; callers may
		/// add more through the collection.
		/// </summary>
		private readonly ICollection<ProcedureId> _procedureIds;

		/// <summary>
		/// Nothing in this class fills ViewIds; it starts empty.
		/// </summary>
		private readonly IList<ViewId> _viewIds;

		private string _user;

		private string _password;

		private string _company;

		private string _haspServer;

		private object _procedureParameter;

		private bool _showLogin;

		private readonly ModuleCollection _modules;

		#endregion

		#region Constructors

		public StartupParameters(string[] parameters)
		{
			_procedureIds = new List<ProcedureId>();
			_viewIds = new List<ViewId>();
			_modules = new ModuleCollection();
			ParseParameters(parameters);
		}

		public StartupParameters()
		{
			_procedureIds = new List<ProcedureId>();
			_viewIds = new List<ViewId>();
			_modules = new ModuleCollection();
		}

		#endregion

		#region Properties

		public string User
		{
			get { return _user; }
			set { _user = value; }
		}

		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		public string Company
		{
			get { return _company; }
			set { _company = value; }
		}

		public string HaspServer
		{
			get { return _haspServer; }
			set { _haspServer = value; }
		}

		public ICollection<ProcedureId> ProcedureIds
		{
			get { return _procedureIds; }
		}

		public IList<ViewId> ViewIds
		{
			get { return _viewIds; }
		}

		public ModuleCollection Modules
		{
			get { return _modules; }
		}

		public object ProcedureParameter
		{
			get { return _procedureParameter; }
			set { _procedureParameter = value; }
		}

		public bool ShowLogin
		{
			get { return _showLogin; }
			set { _showLogin = value; }
		}

		#endregion

		#region Other properties

		public bool HasUser
		{
			get { return !String.IsNullOrEmpty(User); }
		}

		public bool HasCompany
		{
			get { return !String.IsNullOrEmpty(Company); }
		}

		public bool TryShowProcedure
		{
			// True when at least one id is non-zero; an empty collection gives false.
			get { return ProcedureIds.Any(p => p != 0); }
		}

		public bool CanTryAutoLogin
		{
			// ShowLogin alone is enough here, even without a company or user.
			get { return (HasCompany && HasUser) || ShowLogin; }
		}

		public bool CanTrySilentLogin
		{
			// For example, u=X f=Y gives true; adding LS=true makes it false.
			get { return HasCompany && HasUser && !ShowLogin; }
		}

		public bool HasPassword
		{
			get { return !String.IsNullOrEmpty(Password); }
		}

		public bool HasHaspServer
		{
			get { return !String.IsNullOrEmpty(HaspServer); }
		}

		#endregion

		#region Private methods

		private void ParseParameters(string[] a)
		{
			// An empty array leaves every setting at its default.
			if (a.Length > 0)
			{
				// Keys are compared case-insensitively, because StringDictionary lowercases them,
				// so LS and ls match the same entry.
				StringDictionary parameters = new CommandLineParameters(a);

				// insert the parameter values in the object as specified
				GetKnownParameters().ForEach(p => p.ContainsParameter(parameters));

				_log.InfoFormat("Program parameters: ");
				int i = 0;
				// The h entry, which feeds ParsePassword, is skipped so its value is not logged;
				// each other entry is logged with a running index.
				parameters.OfType<DictionaryEntry>().Where(d => !Equals(d.Key, "h")).ForEach(e => _log.InfoFormat("{0} : {1}={2}", i++, e.Key, e.Value));
			}
		}

		private IEnumerable<CommandLineParameter> GetKnownParameters()
		{
			List<CommandLineParameter> list = new List<CommandLineParameter>
											  {
												  new CommandLineParameter("u", ParseUser),
												  new CommandLineParameter("h", ParsePassword, false),
												  new CommandLineParameter("f", ParseCompany),
												  new CommandLineParameter("k", ParseHaspServer),
												  new CommandLineParameter("procid", ParseProcid, _procidRegex),
                                                  new CommandLineParameter("procpar", ParseProcpar),
                                                  new CommandLineParameter("LS", ParseLS)
											  };
			return list;
		}

		private void ParseProcpar(string s)
		{
			// Trimmed integer text is stored as a boxed int, for example "12 " gives 12. Other
			// non-empty text is stored as the original string, and null or empty text keeps the
			// previous value.
			if (!String.IsNullOrEmpty(s))
			{
				int number;
				if (Int32.TryParse(s.Trim(), out number))
					_procedureParameter = number;
				else
					_procedureParameter = s;
			}
		}

		#endregion

		/// <summary>
		/// Binds one key name to a callback, with an optional regex that the value must match.
		/// </summary>
		private class CommandLineParameter
		{
			private readonly Regex _regex;

			private readonly string _name;

			private readonly Action<string> _action;

			private readonly bool _needsValue;

			public CommandLineParameter([Localizable(false)] 
										string name, Action<string> a, Regex regex, bool needsValue = true)
				: this(name, a, needsValue)
			{
				_regex = regex;
			}

			public CommandLineParameter([Localizable(false)] 
										string name, Action<string> a, bool needsValue = true)
			{
				_name = name;
				_action = a;
				_needsValue = needsValue;
			}

			public bool NeedsValue
			{
				get { return _needsValue; }
			}

			public bool ContainsParameter(StringDictionary parameters)
			{
				if (parameters.ContainsKey(_name))
				{
					string value = parameters[_name];
					// A present key whose value fails the regex is treated like an absent key and
					// returns false.
					if (_regex == null || (_regex.IsMatch(value)))
					{
						_action(value);
						return true;
					}
				}
				return false;
			}

		}

		/// <summary>
		/// Tokenizes arguments such as /name value, /name, name=value and name= into a key/value
		/// dictionary.
		/// </summary>
		private class CommandLineParameters : StringDictionary
		{
			/// <summary>
			/// Splits on one or two leading dashes, a leading slash or an equals sign. The captured
			/// / or = is kept as its own piece, so /u gives two pieces after empties are removed,
			/// and u=X gives three.
			/// </summary>
			private static readonly Regex _Splitter = new Regex(@"^-{1,2}|(^/|=)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

			/// <summary>
			/// Strips one optional single or double quote from each end of a value, so 'abc'
			/// becomes abc.
			/// </summary>
			private static readonly Regex _Remover = new Regex(@"^['""]?(.*?)['""]?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

			public CommandLineParameters(IEnumerable<String> a)
			{
				IDictionary<string, object> parameters = new Dictionary<string, object>();
				string currentKey = null;
				foreach (string parameter in a)
				{
					string[] parts = _Splitter.Split(parameter, 3).Where(p => !String.IsNullOrEmpty(p)).ToArray();
					switch (parts.Length)
					{
						// Found a value (for the last parameter found (space separator))
						case 1:
							// A lone value with no pending name is dropped; after /u, the token X
							// gives u=X.
							if (currentKey != null)
							{
								AssignValue(currentKey, parts, 0, _Remover);
								currentKey = null;
							}
							break;

						// Found a parameter name (with possibly value as part of the same string (: or = separator))
						case 2:
							AssignValue(currentKey, parameters);
							currentKey = parts[1];
							if (currentKey == "=")
							{
								currentKey = parts[0];
								// For name= with nothing after, the name is recorded locally so
								// the later flush stores an empty string instead of True.
								parameters.Add(currentKey, null);
							}
							break;
						// Found a value (with the : or = separator)
						case 3:
							AssignValue(currentKey, parameters);
							currentKey = parts[0];
							AssignValue(currentKey, parts, 2, _Remover);
							currentKey = null;
							break;
					}
				}

				// Flushes a name still pending after the last token.
				AssignValue(currentKey, parameters);
			}

			private void AssignValue(string key, String[] parameters, int valueIndex, Regex remover)
			{
				// The first occurrence wins, and later values for the same key are dropped.
				if (!ContainsKey(key))
				{
					Add(key, remover.Replace(parameters[valueIndex], "$1"));
				}
			}

			private void AssignValue(string key, IDictionary<string, object> parameters)
			{
				if (key != null && !ContainsKey(key))
				{
					// A name without a value becomes a flag set to "True", for example a trailing
					// /LS.
					Add(key, (parameters.ContainsKey(key) ? String.Empty : Boolean.TrueString));
				}
			}

		}

		#region Implementation

		private void ParseProcid(string procid)
		{
			try
			{
				// Enum.Parse ignores case after trimming, and text that names no member is dropped
				// silently.
				this.ProcedureIds.Add((ProcedureId)Enum.Parse(typeof(ProcedureId), procid.Trim(), true));
			}
			catch (InvalidCastException)
			{ }
			catch (ArgumentException)
			{ }
		}

		private void ParseUser(string a)
		{
			_user = a;
		}

		private void ParsePassword(string a)
		{
			_password = a;
		}

		private void ParseCompany(string company)
		{
			_company = company;
		}

		private void ParseHaspServer(string haspServer)
		{
			_haspServer = haspServer;
		}

        private void ParseLS(string strLS)
		{
            bool blValue;

            // TryParse sets blValue to false on failure, so any text other than a bool spelling
            // resets the flag; a bare /LS arrives as "True" and sets it.
            bool.TryParse(strLS, out blValue);
            _showLogin = blValue;
		}

		#endregion

	}


}
