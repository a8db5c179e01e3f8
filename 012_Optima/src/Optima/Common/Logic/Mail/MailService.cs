/*
 * Static checks on the login and licence that decide whether mail actions are shown, which mail
 * mode applies, and whether the current operator may send mail.
 */
using Optima.Common;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Services;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Properties;
using Optima.ERP;
using CDNBase;

namespace Optima.Common.Logic.Mail
{
  public static class MailService
  {
    public static bool ShouldDisableMailButtons(IOptimaContext context)
    {
      // A null context keeps the result true, while an exception while checking licences makes it
      // false.
      bool retVal = true;

      try
      {
        if (context != null)
        {
          retVal = context.LoginData.CIV && !new Licencja(context).CrmLubCrmPlus;
        }
      }
      catch
      {
        retVal = false;
      }

      return retVal;
    }

    public static bool NewMailType(IOptimaContext context)
    {
      bool nmt = false;

      try
      {
        Licencja lic = new Licencja(context);
        bool crmNew = lic.CrmLubCrmPlus;
        bool kadryToPalcePlus = lic.FenvoVexPlus;
        bool optima = ErpInfo.IsOptima;

        // Requires a defined operator e-mail account plus either a CRM licence or FenvoVexPlus
        // outside Optima; any exception yields false.
        nmt = ((IParametryOperatora)context.LoginData.Login.OperatorParam).EMailAccountDefined > 0 && (crmNew || (kadryToPalcePlus && !optima));
      }
      catch
      {
        nmt = false;
      }

      return nmt;
    }

    public static bool CanSendMail(this ILoginData loginData)
    {
      // Logins without the CIV flag can always send; with it, the operator must have an e-mail
      // account defined.
      return !loginData.CIV
          || ((IParametryOperatora)loginData.Login.OperatorParam).EMailAccountDefined != 0;
    }


    public static void CheckCanSendMail(this ILoginData loginData)
    {
      if (!CanSendMail(loginData))
      {
        throw new OptimaMessageException(OptimaMessageId.OperatorEMailAccountNotDefined);
      }
    }
  }
}
