using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Optima.Common.ViewResources;

namespace Optima.Common.Helpers
{
   /// <summary>
   /// Rozszerzenia dla wyjątków.
   /// </summary>
   public static class ExceptionExtensions
   {
      /// <summary>
      /// Zwraca pełny rozkład wyjątku, włącznie z każdym wewnętrznym wyjątkiem. 
      /// Dzięki temu nie stracimy żadnego komunikatu zgłoszonego w wyjątku.
      /// </summary>
      /// <param name="ex">Wyjątek do podania pełnego rozkładu</param>
      /// <returns>Komunikat całego wyjątku (włącznie z wewnętrznymi)</returns>
      public static string FullDescription(this Exception ex)
      {
         var sb = new StringBuilder();
         if (ex != null)
         {
            // The outermost message comes first, then each inner one in order. They are joined
            // with no separator.
            sb.Append(GetErrorMessage(ex));
            while (ex.InnerException != null)
            {
               ex = ex.InnerException;
               sb.Append(GetErrorMessage(ex));
            }
         }

         return sb.ToString();
      }

      /// <summary>
      /// Metoda ustawiająca atrybut InternalPreserveStackTrace w obiekcie wyjątku
      /// Dzięki temu metoda EXCEPTION.GetType().GetProperty("StackTraceString").GetValue(EXCEPTION, null) nie zwraca null
      /// </summary>
      public static void PreserveStackTrace(this Exception exception)
      {
         // Calls the private Exception.InternalPreserveStackTrace through a delegate built once
         // when the class loads. If that method is not found, the static initializer fails and the
         // whole class becomes unusable.
         _internalPreserveStackTrace.Invoke(exception);
      }
      /// <summary>
      /// To metoda jest tylko po to, żeby zwrócić bezprośrednio atrybut Action. ( bez rzutowania na wyjątek)
      /// </summary>
      private static readonly Action<Exception> _internalPreserveStackTrace =
          (Action<Exception>)Delegate.CreateDelegate(typeof(Action<Exception>), ReflectionHelper.GetMethodInfo(typeof(Exception), "InternalPreserveStackTrace"));

      private static dynamic _errorMessageProvider = null;

      /// <summary>
      /// Zwraca true, jeżeli podany wyjątek(lub którykolwiek z zawartych wyjątków) to COMException o kodzie 80050467
      /// </summary>
      public static bool IsReadCOMPropertyException(Exception exception)
      {
         var comException = exception.GetComException();
         // The HRESULT is checked on the first COMException found in the inner chain.
         return comException != null && comException.ErrorCode == unchecked((int)0x80050467);
      }

      /// <summary>
      /// Zwraca COMException , jeżeli exception zawiera wyjątek typu COMException (wyszukuje jego potencjalne wystąpienia w exception i serii exception.InnerException).
      /// </summary>
      public static COMException GetComException(this Exception exception)
      {
         COMException result = exception as COMException;
         while (exception != null && result == null)
         {
            exception = exception.InnerException;
            result = exception as COMException;
         }
         return result;
      }

      /// <summary>
      /// Zwraca względny komunikat o błędzie
      /// (nie zawiera wewnętrznych wyjątków)
      /// </summary>
      /// <param name="exception">Wyjątek</param>
      /// <returns>Komunikat o błędzie</returns>
      public static string GetErrorMessage(this Exception exception)
      {
         if (exception is SqlException)
            return ((SqlException)exception).GetErrorMessage();
         if (exception is Win32Exception)
            return ((Win32Exception)exception).GetErrorMessage();
         if (exception is OutOfMemoryException)
            return ((OutOfMemoryException)exception).GetErrorMessage();
         if (exception is COMException)
            return ((COMException)exception).GetErrorMessage();
         // A missing Crystal engine assembly raised during the dedicated Crystal print startup is
         // turned into a message exception, so this call throws instead of returning.
         if (exception is System.IO.FileNotFoundException && exception.Message.Contains("CrystalDecisions.CrystalReports.Engine"))
         {
            var trace = exception.StackTrace;
            if (!String.IsNullOrEmpty(trace) && trace.Contains("WykonywaczWydrukuDedykowany_Crystal_NET.UruchomSilnik()"))
            {
               throw new Exceptions.OptimaMessageException(OptimaMessageId.Crystal_PodgladNETNiezainstalowany);
            }
         }
         var resMsg = exception.Message;

         return resMsg;
      }

      /// <summary>
      /// Zwraca komunikat SqlException.
      /// </summary>
      static string GetErrorMessage(this SqlException a)
      {


         var allErrors = a.Errors.OfType<SqlError>();
         var opterrors = allErrors.Where(e => e.Number >= 50000);

         // Coded server errors (numbers 50000 and up) take precedence. When there are none, every
         // error is shown, one per line.
         return string.Join(Environment.NewLine, (opterrors.Any() ? opterrors : allErrors).Select(e => DoesConnectionFailed(e)
                                                                                             ? CustomExceptionsMessages.GeneralNetworkError
                                                                                             : GetMessageIfOptimaSqlError(e.Message)).ToArray());
      }

      static Boolean DoesConnectionFailed(SqlError a)
      {
         // Class 20 with number 10061 is a refused TCP connection, shown as the general network
         // message.
         return a.Class == 20 && a.Number == 10061;
         //Errors #0: Class = 20, Number = 10061, State = 0, Procedure = , Source = .Net SqlClient Data Provider, Message = Nie można nawiązać połączenia, ponieważ serwer docelowy jednoznacznie odmawia połączenia (provider: TCP Provider, Błąd przy próbie nawiązania połączenia: 0)
      }


      static string GetErrorMessage(this Win32Exception a)
      {


         // Native code 8 gets the same out-of-memory message as OutOfMemoryException.
         if (a.NativeErrorCode == 8)
            return CustomExceptionsMessages.OutOfMemory;
         return a.Message;
      }

      static string GetErrorMessage(this OutOfMemoryException a)
      {
         return CustomExceptionsMessages.OutOfMemory;
      }

      static string GetErrorMessage(this COMException a)
      {
         // Kiedy dostajemy wyjątek o HRESULT OutOfMemory
         if (a.ErrorCode == unchecked((int)0x80070008))
            return CustomExceptionsMessages.OutOfMemory;

         //Transakcja edytowanego elementu zmieniła status systemowy
         if (a.ErrorCode == unchecked((int)0x80040E38))
            return CustomExceptionsMessages.EditedElementChanged;

         //Ogólna usterka połączenia sieciowego
         if (a.ErrorCode == unchecked((int)0x80004005))
            return CustomExceptionsMessages.GeneralNetworkError;

         // This COM code can carry a server message in the ##OPT format, so it is decoded like a
         // SqlError message.
         if (a.ErrorCode == unchecked((int)0x80040E14))
            return GetMessageIfOptimaSqlError(a.Message);

         return a.Message;
      }

      /// <summary>
      /// Metoda ustalająca, czy komunikat może być wiadomością procedur składowanych COMKONFIG
      /// </summary>
      public static string GetMessageIfOptimaSqlError(string resMsg)
      {
         // Matches "##OPT<digits>##" with optional "##text" before the closing "##". The regex
         // always defines 4 groups, so Groups.Count is 4 on every match, and group 3 succeeds only
         // when text is present.
         Regex regex = new Regex(@"^##OPT(\d+)(##(.+))?##$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
         var macth = regex.Match(resMsg);

         if (macth.Success)
         {
            if (macth.Groups.Count == 2 || macth.Groups.Count == 4)
            {
               var str_nr = macth.Groups[1].Value;
               // A digit run too long for Int32 throws OverflowException here, before the provider
               // is called.
               Int32 nr = System.Convert.ToInt32(str_nr);
               String msg = "";
               if (macth.Groups.Count == 4 && macth.Groups[3].Success)
                  msg = macth.Groups[3].Value;

               var res_msg = "";
               //patrz Optima.COMKONFIG.dll.CDNERR.cpp - funkcja CDNERR_GetMessage
               try
               {
                  // The COM provider is created once and reused for the rest of the process. If
                  // creation throws, it stays null and is tried again on the next call.
                  if (_errorMessageProvider == null)
                  {
                     var comProgId = "CDNNET.ErrorMessageProvider";
                     var type = Type.GetTypeFromProgID(comProgId, true);
                     _errorMessageProvider = Activator.CreateInstance(type);
                  }
                  res_msg = _errorMessageProvider.GetMessageForReflection(nr, msg);
               }
               catch
               {
                  // Fallback when the provider is missing or fails. 0x80050000 is a uint, so for
                  // nr = 5 this prints "HRESULT = 2147811333" in decimal, followed by the text.
                  var temp = 0x80050000 + nr;
                  res_msg = "HRESULT = " + temp.ToString() + " " + msg;
               }

               // An empty reply from the provider is treated as no message and gets the same
               // HRESULT fallback.
               if (res_msg.Length == 0)
               {
                  var temp = 0x80050000 + nr;
                  res_msg = "HRESULT = " + temp.ToString() + " " + msg;
               }
               return res_msg;
            }
         }
         return resMsg;
      }

      /// <summary>
      /// Zwraca kod błędu przekazany w wiadomości optimy (format ##OPT????[##tekst_błędu]##),
      /// a jeśli komunikat wyjątku nie ma tego formatu - 0.
      /// </summary>
      public static int GetErrorCode(this Exception exception)
      {
         // The raw Message is used, so a SqlException whose coded text is only in Errors returns
         // 0.
         return GetErrorCodeIfOptimaSqlError(exception.Message);
      }

      public static void Throw(this Exception exception)
      {
         string resMsg = exception.Message;
         if (exception is SqlException)
         {
            // For SqlException, only the first error's text is checked for a server code.
            if (((SqlException)exception).Errors.Count>0)
            {
               resMsg = ((SqlException)exception).Errors[0].Message;
            }
            else
            {
               resMsg = exception.Message;
            }
         }
         int errorCode = GetErrorCodeIfOptimaSqlError(resMsg);
         if (errorCode != 0)
         {
            // The rethrown COMException takes the server error number as its HRESULT and the
            // decoded text as its message. Code 0 means no coded error, and the original is
            // rethrown.
            var msg = exception.GetErrorMessage();
            var comexc = new COMException(msg, errorCode);
            throw comexc;
         }
         else
         {
            // Rethrowing with throw exception resets the stack trace of an exception that was
            // thrown before.
            throw exception;
         }
      }


      /// <summary>
      /// Obsługa wyjątków serwera...
      /// Ustala czy wyjątek ma u/g format: ##OPT????[##tekst_błędu]##
      /// </summary>
      public static int GetErrorCodeIfOptimaSqlError(string resMsg)
      {
         int result=0;
         Regex regex = new Regex(@"^##OPT(\d+)(##(.+))?##$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
         var macth = regex.Match(resMsg);

         if (macth.Success)
         {
            if (macth.Groups.Count == 2 || macth.Groups.Count == 4)
            {
               var str_nr = macth.Groups[1].Value;
               result = System.Convert.ToInt32(str_nr);
            }
         }
         return result;
      }

      public static bool IsSharingViolation(this System.IO.IOException ex)
      {
         // 0x80070020 is the HRESULT of a sharing violation.
         return unchecked((int)0x80070020) == Marshal.GetHRForException(ex);
      }
   }
}
