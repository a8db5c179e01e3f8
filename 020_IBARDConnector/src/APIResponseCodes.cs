/*
 * Named integer codes checked against API results: zero marks success, and the codes under the
 * exceptions region mark kinds of failure.
 */
namespace IBARDConnector
{
   internal static class APIResponseCodes
   {
       public const int ApiOk = 0;

	   #region API Exceptions

	   public const int OperationNotPermitted = 10;
	   public const int FileAccesDenied = 12;
	   public const int FileNotFound = 100;

       public const int NoService = 300;
       public const int ServiceSuspended = 301;


        #endregion


    }
}
