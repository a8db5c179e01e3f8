/*
 * Classifies failures of the customer bank-account-number check and turns check statuses into
 * user-facing messages. It also holds the data types that carry customers, per-account results and
 * per-package service responses. ThrowDedicatedException maps a caught exception to a
 * CustomerAccountNumberCheckResult status, builds the text through ComputeResultMessage and throws
 * it, so it never returns normally. ComputeResultMessage reads the CIV flag of the current login
 * from OptimaContext to choose between two wordings for DLL-load and other web-service errors.
 * Per-account results sit inside per-customer results, which sit inside one overall result
 * carrying an OK flag and error text.
 */
using CDNBase;
using log4net;
using Newtonsoft.Json;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Properties;
using Optima.Common.DataAccess;
using Optima.Core;
using OptimaCore.OptimaPortal.Common.DomainModel.SDK.ERP.DataModel;
using OptimaCore.OptimaPortal.Common.DomainModel.ERP.Core.KBD.DataModel;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace Optima.Common.Logic.Helpers.Customer
{
	/// <summary>
	/// Input for a check: a customer with the account numbers to verify; the constructor stores the
	/// list as passed rather than copying it.
	/// </summary>
	public class CustomerWithAccountNumbersData
	{
		public int Id;
		public string Nip;
        public string Acronym;
        public List<string> AccountNumbers;

        public CustomerWithAccountNumbersData( int id, string nip, string acronym, List<string> accountNumbers )
        {
            Id = id;
            Nip = nip;
            Acronym = acronym;
            AccountNumbers = accountNumbers;
        }
	}

	public class AccountNumberCheckResult
	{
		public AccountNumberCheckResultSource AccountNumberCheckResultSource;

		public string AccountNumber;
		public CustomerAccountNumberCheckResult CheckResult;

		public DateTime CheckedOnDate;
		public string RequestId;
		public string Message;

		public AccountNumberCheckResult()
		{
			// Starts as None, which ComputeResultMessage has no dedicated branch for, so an unset
			// result falls to the generic error text.
			CheckResult = CustomerAccountNumberCheckResult.None;
		}
	}

	public class CustomerAccountNumbersCheckResult
	{
		public int CustomerId;
		public string CustomerNip;
        public string CustomerAcronym;
        public List<AccountNumberCheckResult> AccountNumbersCheckResults;

		public CustomerAccountNumbersCheckResult()
		{
			AccountNumbersCheckResults = new List<AccountNumberCheckResult>();
		}
	}

	public class CustomersAccountNumbersCheckerOnePackageResponse
	{
		public List<string> AccountNumbers;
		public object ServiceResponse;

		public string ErrorMessage;

		/// <summary>
		/// True when ErrorMessage is null or empty, so an empty string counts as success just like
		/// the default null from the constructor.
		/// </summary>
		public bool IsOK
		{
			get { return string.IsNullOrEmpty( ErrorMessage ); }
		}

		public CustomersAccountNumbersCheckerOnePackageResponse(
 List<string> accountNumbers,
object serviceResponse,
string errorMessage = null )
		{
			AccountNumbers = accountNumbers;
			ServiceResponse = serviceResponse;
			ErrorMessage = errorMessage;
		}
	}

	public class CustomersAccountNumbersCheckResult
	{
		public bool OK;
		public string ErrorMessage;
		public List<CustomerAccountNumbersCheckResult> PerCustomersResults;

		/// <summary>
		/// The list starts empty so the joiner and callers can Add without null checks; OK stays
		/// false until set.
		/// </summary>
		public CustomersAccountNumbersCheckResult()
		{
			PerCustomersResults = new List<CustomerAccountNumbersCheckResult>();
		}
	}

	public class CustomersAccountNumbersCheckerErrorHelper
	{
		private static readonly ILog Log = LogManager.GetLogger( typeof( CustomersAccountNumbersCheckerErrorHelper ) );

		/// <summary>
		/// Every path ends in a throw: an OptimaMessageException for HTTP errors seen with the
		/// assembly loaded, otherwise a plain Exception whose message comes from
		/// ComputeResultMessage. assemblyLoaded decides between DllNotLoadedError and
		/// OtherWebServiceError, and startUpperCase is passed through for capitalization.
		/// </summary>
		public static void ThrowDedicatedException( Exception ex, bool assemblyLoaded, bool startUpperCase )
		{
			CustomerAccountNumberCheckResult checkStatus;

			if( ex is COMException )
			{
				var comException = ex as COMException;
				Log.Error( string.Format( "assemblyLoaded = {0}, COM exception catched", assemblyLoaded ), comException );

				// A COM error code matching this fixed offset maps to ReadOnlyMode and takes
				// precedence over the assemblyLoaded flag.
				if( (int)( comException.ErrorCode - 2147811328 ) == 30798 )
				{
					checkStatus = CustomerAccountNumberCheckResult.ReadOnlyMode;
				}
				else if( !assemblyLoaded )
				{
					checkStatus = CustomerAccountNumberCheckResult.DllNotLoadedError;
				}
				else
				{
					checkStatus = CustomerAccountNumberCheckResult.OtherWebServiceError;
				}
			}
			else
			{
				Log.Error( string.Format( "assemblyLoaded = {0}, not-COM exception catched", assemblyLoaded ), ex );

				if( !assemblyLoaded )
				{
					checkStatus = CustomerAccountNumberCheckResult.DllNotLoadedError;
				}
				else
				{
					checkStatus = CustomerAccountNumberCheckResult.OtherWebServiceError;

					// HTTP failures bypass the generic message building below and surface as a
					// dedicated Optima message instead.
					if( CustomerWebservicesHelper.IsHttpError( ex ) )
					{
						throw new OptimaMessageException( OptimaMessageId.CommonKntWeryfnrrachRespErr );
					}
				}
			}

			var errorMessage = MakeGreatErrorMessage( ex );

			// No account number is known here, so null is passed in the number's place.
			var resultMessage = ComputeResultMessage( checkStatus, null, errorMessage, startUpperCase );
			Log.Error( errorMessage, ex );
			throw new Exception( resultMessage );
		}

		/// <summary>
		/// Appends the inner exception's message after a space, one level deep only; for example,
		/// outer "A" with inner "B" gives "A B".
		/// </summary>
		private static string MakeGreatErrorMessage( Exception exception )
		{
			var errorMessage = exception.Message;

			if( exception.InnerException != null )
			{
				errorMessage += string.Format( " {0}", exception.InnerException.Message );
			}

			return errorMessage;
		}

		/// <summary>
		/// Picks a resource format string per status and fills in the account number. The DVC and
		/// other web-service branches also fill in the error text. Any status without its own
		/// branch, including None, falls to the generic text.
		/// </summary>
		public static string ComputeResultMessage( CustomerAccountNumberCheckResult _status, string _rachunekNr, string _otherWebserviceErrorMessage, bool _zWielkiejLitery )
		{
            string resultMessage;
            // Read on every call, so the wording follows the CIV setting of the current login.
            var civ2024Mode = OptimaContext.Instance.LoginData.CIV;

			if( _status == CustomerAccountNumberCheckResult.Yes )
			{
				resultMessage = string.Format( CustomerResources.kntWeryfNrRach_numer_rachunku_jest_w_wykazie_podatników_VAT
					, _rachunekNr );
			}
			else if( _status == CustomerAccountNumberCheckResult.No )
			{
				resultMessage = string.Format( CustomerResources.kntWeryfNrRach_numer_rachunku_nie_jest_w_wykazie_podatników_VAT
					, _rachunekNr );
			}
			else if( _status == CustomerAccountNumberCheckResult.EmptyNIP )
			{
				resultMessage = string.Format( CustomerResources.kntWeryfNrRach_pusty_NIP
					, _rachunekNr );
			}
			else if( _status == CustomerAccountNumberCheckResult.NoInternetConnection )
			{
				resultMessage = string.Format( CustomerResources.kntWeryfNrRach_brak_połączenia_z_internetem, _rachunekNr );
			}
			else if( _status == CustomerAccountNumberCheckResult.CannotConnectWebservice )
			{
				resultMessage = string.Format( CustomerResources.kntWeryfNrRach_brak_połączenia_z_webserwisem
					, _rachunekNr );
			}
            else if ( _status == CustomerAccountNumberCheckResult.RDPConnectionFail )
            {
                resultMessage = string.Format( CustomerResources.kntWeryfNrRach_blad, _rachunekNr, CustomerResources.blad_RDP_CIV_FAIL );
            }
            else if( _status == CustomerAccountNumberCheckResult.DVCCommunicationError )
			{
				resultMessage = string.Format( CustomerResources.kntWeryfNrRach_blad, _rachunekNr, _otherWebserviceErrorMessage );
			}
			else if( _status == CustomerAccountNumberCheckResult.DllNotLoadedError )
			{
                if (civ2024Mode)
                {
                    resultMessage = string.Format( CustomerResources.kntWeryfNrRach_blad, _rachunekNr, CustomerResources.blad_RDP_CIV_LOAD_ASSEMBLY_FAIL );
                }
                else
                {
				    resultMessage = string.Format( CustomerResources.kntWeryfNrRach_blad_ladowania_dll, _rachunekNr );
                }
            }
			else if( _status == CustomerAccountNumberCheckResult.OtherWebServiceError )
			{
                if (civ2024Mode)
                {
                    resultMessage = string.Format( CustomerResources.kntWeryfNrRach_inny_błąd_zgłaszany_przez_webserwis_RDP
				, _rachunekNr, _otherWebserviceErrorMessage );
                }
                else
                {
				    resultMessage = string.Format( CustomerResources.kntWeryfNrRach_inny_błąd_zgłaszany_przez_webserwis
					, _rachunekNr, _otherWebserviceErrorMessage );
                }
			}
            else if(_status == CustomerAccountNumberCheckResult.NoGuarranty )
            {
                resultMessage = string.Format(CustomerResources.kntWeryfNrRach_brak_gwarancji, _rachunekNr);
            }
            else if( _status == CustomerAccountNumberCheckResult.ReadOnlyMode )
			{
				resultMessage = string.Format( CustomerResources.kntWeryfNrRach_read_only_mode
					, _rachunekNr );
			}
			else if( _status == CustomerAccountNumberCheckResult.ServiceReturnedNoData )
			{
				// This status formats with an empty string instead of the account number.
				resultMessage = string.Format(
					CustomerResources.kntWeryfNrRach_inny_błąd
					, string.Empty );
			}
			else
			{
				resultMessage = string.Format(
					CustomerResources.kntWeryfNrRach_inny_błąd
					, _rachunekNr );
			}

			// A one-character message is upper-cased whole, a longer one has its leading part
			// upper-cased via Sub, and an empty message is left unchanged.
			if( _zWielkiejLitery )
			{
				if( resultMessage.Length == 1 )
				{
					resultMessage = resultMessage.ToUpper();
				}
				else if( resultMessage.Length > 1 )
				{
					resultMessage = resultMessage.Sub( 0, 1 ).ToUpper() + resultMessage.Sub( 1 );
				}
			}

			return resultMessage;
		}
	}
}
