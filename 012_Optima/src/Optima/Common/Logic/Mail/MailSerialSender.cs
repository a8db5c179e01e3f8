/*
 * Sends one serial e-mail to the records selected from an Optima list, with the kind of record
 * chosen by PodmiotType. Send prepares a shared EMailManager, raises SetSerialEMailParametersEvent
 * on the main thread so a subscriber can fill in subject, body and recipients, and then runs
 * SendInternal behind a wait dialog. SendInternal loads each selected key in its own session. In
 * personalized mode it builds one message per recipient. Otherwise it builds a single message
 * whose BCC collects every address. All messages go out through GoAllThreads under a named
 * semaphore tied to the operator's ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using CDNBase;
using CDNHeal;
using CDNPrac;
using ADODB;
using Optima.Common;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.Services;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Properties;
using System.Threading;

namespace Optima.Common.Logic.Mail
{
  public class MailSerialSender
  {
    private OptimaContext _optimaContext;
    private PodmiotType _podmiotType;
    private EMailManager _eMailManager;

    /// <summary>
    /// Personalized mode builds one message per recipient with expressions evaluated per object;
    /// otherwise one shared message carries every address in BCC.
    /// </summary>
    private bool _personalizedMail = true;
    /// <summary>
    /// Only consulted when PodmiotType is Kontrahent: decides whether the contractor's own address
    /// is used, and sendRepresentatives whether its active mailing representatives are added.
    /// </summary>
    private bool sendContractors = true;
    private bool sendRepresentatives = false;

    private ProcedureId _callProcID;
    private ProcedureId _procID;
    private IDictionary<string, DynamicVariable> _dynamicVariables;
    private IList<object> _selectedItemsKeys;


    public MailSerialSender(OptimaContext _optimaContext)
    {
      _callProcID = 0;
      _procID = 0;
      _dynamicVariables = null;
      _selectedItemsKeys = null;

      this._optimaContext = _optimaContext;
    }

    public MailSerialSender(OptimaContext _optimaContext, ProcedureId _callProcID, PodmiotType _podmiotType,
      IList<object> _selectedItemsKeys, IDictionary<string, DynamicVariable> _dynamicVariables, bool personalizedMail,
      bool sendContractors, bool sendRepresentatives)
    {
      this._optimaContext = _optimaContext;
      this.CallProcID = _callProcID;
      // The PodmiotType setter overwrites CallProcID for every handled type, so the _callProcID
      // argument assigned just above only survives for an unhandled type.
      this.PodmiotType = _podmiotType;
      this.DynamicVariables = _dynamicVariables;
      this.SelectedItemsKeys = _selectedItemsKeys;
      this._personalizedMail = personalizedMail;
      this.sendContractors = sendContractors;
      this.sendRepresentatives = sendRepresentatives;
    }

    public ProcedureId CallProcID
    {
      get { return _callProcID; }
      set { _callProcID = value; }
    }

    public ProcedureId ProcID
    {
      get { return _procID; }
      set { _procID = value; }
    }

    public IDictionary<string, DynamicVariable> DynamicVariables
    {
      get { return _dynamicVariables; }
      set { _dynamicVariables = value; }
    }

    public PodmiotType PodmiotType
    {
      get { return _podmiotType; }
      set
      {
        _podmiotType = value;

        // Each handled type sets both procedure IDs used by the mail manager; an unhandled value
        // leaves the previous IDs in place.
        switch (_podmiotType)
        {
          case PodmiotType.Integrator:
            this.CallProcID = (ProcedureId)23001;
            this.ProcID = (ProcedureId)23002;
            break;
          case PodmiotType.Kontrahent:
            this.CallProcID = ProcedureId.KntLista;
            this.ProcID = (ProcedureId)20201;
            break;
          case PodmiotType.Pracownik:
          case PodmiotType.Wspolpracownik:
            this.CallProcID = ProcedureId.PRELista;
            this.ProcID = (ProcedureId)24001;
            break;
          case PodmiotType.Urzad:
            this.CallProcID = (ProcedureId)25002;
            this.ProcID = (ProcedureId)25005;
            break;
        }
      }
    }

    public IList<object> SelectedItemsKeys
    {
      get { return _selectedItemsKeys; }
      set { _selectedItemsKeys = value; }
    }

    [Localizable(false)]
    public void Send()
    {
      // A null or empty selection returns before any manager, dialog or event is created.
      if (this.SelectedItemsKeys == null || this.SelectedItemsKeys.Count == 0)
        return;

      _eMailManager = new EMailManager();
      _eMailManager.ProcID = this.ProcID;
      _eMailManager.CallProcID = this.CallProcID;
      _eMailManager.DynamicVariables = this.DynamicVariables;
      _eMailManager.EvaluateExpressions = false;

      // The {eEMail} placeholder is put in To for per-recipient messages, or in BCC for the shared
      // message, where CheckHeadquartersBCC later strips it from the collected list.
      if (_personalizedMail)
      {
        _eMailManager.To = "{eEMail};";
        _eMailManager.BCC = " ";
      }
      else
      {
        _eMailManager.To = " ";
        _eMailManager.BCC = "{eEMail};";
        _eMailManager.EvaluateExpressions = true;
      }

      _eMailManager.Action = EMailAction.SetParametersOnly;
      DoSetSerialEMailParameters(_eMailManager);
      // Action is read back from the shared manager after the event, so a handler that sets it to
      // zero cancels the send.
      if (_eMailManager.Action == 0)
        return;

      this._optimaContext.LogManager.StartOpenWait(
        Properties.Resources.Email_wysylanieWiadomosci,
        delegate()
        {
          SendInternal();
        },
        LogAdviseThreading.SingleThread);
    }

    private void SendInternal()
    {
      EMailMessage eMail = null;
      int cnt = 0;

      List<string> mailingKnt = new List<string>();

      // Each key is converted to an int and loaded in a fresh session, so one object is alive per
      // iteration.
      foreach (var item in SelectedItemsKeys)
      {
        int id = Convert.ToInt32(item);

        using (AdoSessionClass session = (AdoSessionClass)(_optimaContext.OptimaAccess.CreateSession()))
        {
          IOptimaObjectTypeInfo optimaItem = null;
          switch (this.PodmiotType)
          {
            case PodmiotType.Integrator:
              optimaItem = (IOptimaObjectTypeInfo)session.CreateObject("CDN.Banki", String.Format("BNa_BNaID = {0}", id));
              break;
            case PodmiotType.Kontrahent:
              optimaItem = (IOptimaObjectTypeInfo)session.CreateObject("CDN.Kontrahenci", String.Format("Knt_KntID = {0}", id));
              break;
            case PodmiotType.Pracownik:
            case PodmiotType.Wspolpracownik:
              optimaItem = (IOptimaObjectTypeInfo)(IPracownik)session.CreateObject("CDN.Pracownicy", String.Format("Pra_PraID = {0}", id));
              break;
            case PodmiotType.Urzad:
              optimaItem = (IOptimaObjectTypeInfo)session.CreateObject("CDN.Urzedy", String.Format("Urz_UrzID = {0}", id));
              break;
          }

          OptimaObjectTypeInfoClass optimaClassItem = new OptimaObjectTypeInfoClass(optimaItem);

          DynamicExpressionManager eMailExpression = new DynamicExpressionManager();

          bool mailingKntAdded = false;

          // In shared mode no per-recipient text is computed: addresses are only accumulated in
          // mailingKnt, the fixed BCC entries included.
          if (!this._personalizedMail)
          {
            if ((this.PodmiotType == PodmiotType.Kontrahent && this.sendContractors) || this.PodmiotType != PodmiotType.Kontrahent)
            {
              CheckHeadquartersBCC(mailingKnt, optimaClassItem);
              mailingKntAdded = true;
            }

            if (this.PodmiotType == PodmiotType.Kontrahent && this.sendRepresentatives)
            {
              IKontrahent knt = (IKontrahent)optimaItem;
              foreach (IPrzedstawiciel przedstawiciel in knt.Przedstawiciele)
              {
                if (przedstawiciel.Mailing != 0 && przedstawiciel.Nieaktywny == 0)
                {
                  OptimaObjectTypeInfoClass ootiPrzedstawiciel = new OptimaObjectTypeInfoClass((IOptimaObjectTypeInfo)przedstawiciel);
                  CheckHeadquartersBCC(mailingKnt, ootiPrzedstawiciel);
                  mailingKntAdded = true;
                }
              }
            }
          }

          //Dodajemy wiadomość jeżeli wiadomość indywidualna dla przedstawicielea wysyłamy listę kontrahentow
          if (this._personalizedMail || eMail == null)
          {
            if (this._personalizedMail && this.PodmiotType == PodmiotType.Kontrahent && this.sendRepresentatives)
            {
              ICollection representatives = ((IKontrahent)optimaItem).Przedstawiciele;

              foreach (IPrzedstawiciel przedstawiciel in representatives)
              {
                if (przedstawiciel.Mailing != 0 && przedstawiciel.Nieaktywny == 0)
                {
                  // Moving the recordset bookmark to the current representative makes Fields below
                  // return that representative's row.
                  object bookmark = ((IAdoCollection)representatives).get_Bookmark(przedstawiciel);
                  ((_Recordset)((IAdoCollection)representatives).Recordset).Bookmark = bookmark;

                  Fields aFields = ((_Recordset)((IAdoCollection)representatives).Recordset).Fields;

                  //dynamiczne zmienne do przedstawiciela
                  foreach (Field f in aFields)
                  {
                    string fieldName = f.Name;
                    object fieldValue = f.Value;

                    if (eMailExpression.DynamicVariables == null)
                      eMailExpression.DynamicVariables = DynamicVariables;

                    if (!eMailExpression.DynamicVariables.ContainsKey(fieldName))
                    {
                      DynamicVariableValueType vt = DynamicVariableValueType.Text;
                      // The variable type is inferred from the boxed value: int or long gives
                      // IntegerNumber, double or decimal gives DecimalNumber, anything else is
                      // Text.
                      if ((fieldValue as int?).HasValue || (fieldValue as long?).HasValue)
                        vt = DynamicVariableValueType.IntegerNumber;
                      else if ((fieldValue as double?).HasValue || (fieldValue as decimal?).HasValue)
                        vt = DynamicVariableValueType.DecimalNumber;

                      eMailExpression.DynamicVariables.Add(fieldName, new DynamicVariable(fieldName, fieldValue, vt));
                    }
                    else
                    {
                      eMailExpression.DynamicVariables[fieldName].Value = fieldValue;
                    }
                  }

                  OptimaObjectTypeInfoClass ootiPrzedstawiciel = new OptimaObjectTypeInfoClass((IOptimaObjectTypeInfo)przedstawiciel);

                  eMailExpression.OOTI = ootiPrzedstawiciel;
                  eMailExpression.DynamicVariables = DynamicVariables;

                  string key1 = "Representatives";
                  // The running counter gives each representative a distinct thread ID, e.g.
                  // Representatives0, Representatives1.
                  int val = cnt++;
                  eMail = AddEMail(key1 + val.ToString(), ootiPrzedstawiciel, eMailExpression);

                  //usuniecie zduplikowanych wartosci (przed wyslaniem kolejnego maila)
                  foreach (Field f in aFields)
                  {
                    string fieldName = f.Name;
                    object fieldValue = f.Value;

                    if (eMailExpression.DynamicVariables == null)
                      eMailExpression.DynamicVariables = DynamicVariables;

                    if (eMailExpression.DynamicVariables.ContainsKey(fieldName))
                    {
                      eMailExpression.DynamicVariables[fieldName].Value = "";
                    }
                  }
                }
              }
            }

            //Dodajemy wiadomosc jeżeli wiadomość jest personalizowana albo wiadomość jest nadawana bezpośrednio na kontrahenta
            if ((mailingKntAdded && eMail == null) ||
              (this._personalizedMail && (this.PodmiotType != PodmiotType.Kontrahent || (this.PodmiotType == PodmiotType.Kontrahent && this.sendContractors))))
              eMail = AddEMail(Convert.ToString(optimaClassItem.ID), optimaClassItem, eMailExpression);
          }

          GC.KeepAlive(session);
        }
      }

      // Joins the collected addresses with "; ", e.g. ["a@x", "b@y"] becomes "a@x; b@y; ",
      // replacing the empty BCC set by SetEMailValues.
      if (!this._personalizedMail && eMail != null)
      {
        StringBuilder sb = new StringBuilder();
        foreach (string s in mailingKnt)
        {
          sb.Append(s);
          sb.Append("; ");
        }

        eMail.BCC = sb.ToString();
      }

      bool isLocked = false;
      Semaphore semaphore = null;
      // The name includes the operator ID, so concurrent sends by the same operator are serialized
      // across processes, while different operators don't block each other.
      semaphore = new Semaphore(1, 1, "OPTIMA_SENDMAIL_SEMAPHORE_OPEID" + _optimaContext.LoginData.Login.OperatorID.ToString());
      isLocked = true;
      try 
      {
        // If the wait throws, isLocked is cleared and sending still proceeds; Release is only
        // called when the wait returned normally.
        semaphore.WaitOne(-1);
      }
      catch 
      { 
        isLocked = false;
      };
      try
      {
        _eMailManager.GoAllThreads(true);
      }
      finally
      {
        if (isLocked)
          semaphore.Release();
      }
    }

    /// <summary>
    /// Adds the manager's fixed BCC entries, minus the {eEMail} placeholder compared
    /// case-insensitively, and the object's address to mailingKnt, skipping exact duplicates.
    /// </summary>
    private void CheckHeadquartersBCC(List<string> mailingKnt, OptimaObjectTypeInfoClass ootiPrzedstawiciel)
    {
      List<string> bccList = new List<string>();
      if (!String.IsNullOrWhiteSpace(_eMailManager.BCC))
      {
        foreach (string mail in _eMailManager.BCC.Trim().Split(';').ToList())
        {
          // Skips the {eEMail} placeholder that Send put into BCC in shared mode, so only literal
          // addresses are kept.
          if (!String.IsNullOrWhiteSpace(mail) && mail.ToLower() != "{eemail}")
          {
            bccList.Add(mail);
          }
        }
      }

      if (!String.IsNullOrWhiteSpace(ootiPrzedstawiciel.EMailTo))
      {
        bccList.Add(ootiPrzedstawiciel.EMailTo);
      }

      foreach (string mail in bccList)
      {
        if (!mailingKnt.Contains(mail) && mail.Length > 0)
          mailingKnt.Add(mail);
      }
    }

    /// <summary>
    /// The thread ID is also the key under which the message is stored in the manager's
    /// EMailThreads.
    /// </summary>
    private EMailMessage AddEMail(string threadID, OptimaObjectTypeInfoClass ooiClassItem, DynamicExpressionManager expressionManager)
    {
      EMailMessage eMail = new EMailMessage();
      eMail.ThreadID = threadID;

      if (this._personalizedMail)
        AssignEMailValues(eMail, ooiClassItem, expressionManager);
      else
        SetEMailValues(eMail);

      _eMailManager.EMailThreads.Add(eMail.ThreadID, eMail);
      return eMail;
    }

    private void AssignEMailValues(EMailMessage eMailMessage, OptimaObjectTypeInfoClass ooiClassItem,
      DynamicExpressionManager expressionManager)
    {
      eMailMessage.OOTI = ooiClassItem;

      // Each expression is computed against the recipient object; empty To or CC results fall back
      // to the object's own EMailTo or EMailCC.
      eMailMessage.To = expressionManager.Compute(_eMailManager.To, null, this.DynamicVariables, ooiClassItem);
      if (string.IsNullOrEmpty(eMailMessage.To))
        eMailMessage.To = ooiClassItem.EMailTo;
      eMailMessage.CC = expressionManager.Compute(_eMailManager.CC, null, this.DynamicVariables, ooiClassItem);
      if (string.IsNullOrEmpty(eMailMessage.CC))
        eMailMessage.CC = ooiClassItem.EMailCC;
      eMailMessage.BCC = expressionManager.Compute(_eMailManager.BCC, null, this.DynamicVariables, ooiClassItem);
      eMailMessage.Subject = expressionManager.Compute(_eMailManager.Subject, null, this.DynamicVariables, ooiClassItem);
      eMailMessage.Body = expressionManager.Compute(_eMailManager.Body, null, this.DynamicVariables, ooiClassItem);

      expressionManager.DynamicVariables = this.DynamicVariables;
      eMailMessage.BodyHTML = expressionManager.ComputeHtmlString(this._eMailManager.BodyHTML);
    }

    /// <summary>
    /// Shared-mode messages copy the manager's templates unevaluated; null To or CC become empty
    /// strings, and BCC is filled in after all items are processed.
    /// </summary>
    private void SetEMailValues(EMailMessage eMailMessage)
    {
      string eto = _eMailManager.To;
      string ecc = _eMailManager.CC;

      if (eto != null)
        eMailMessage.To = eto;
      else
        eMailMessage.To = "";

      if (ecc != null)
        eMailMessage.CC = ecc;
      else
        eMailMessage.CC = "";

      eMailMessage.BCC = "";
      eMailMessage.Subject = _eMailManager.Subject;
      eMailMessage.Body = _eMailManager.Body;
      eMailMessage.BodyHTML = _eMailManager.BodyHTML;
    }

    private EMailAction DoSetSerialEMailParameters(EMailManager eMailManager)
    {
      // The args wrap the same manager instance, so changes a handler makes are visible to the
      // caller without copying.
      SerialEMailParametersEventArgs args = new SerialEMailParametersEventArgs(eMailManager);
      OnSetSerialEMailParameters(args);
      return args.EMailManager.Action;
    }

    public event EventHandler<SerialEMailParametersEventArgs> SetSerialEMailParametersEvent;
    protected virtual void OnSetSerialEMailParameters(SerialEMailParametersEventArgs e)
    {
      if (SetSerialEMailParametersEvent != null)
        OptimaContext.Instance.MainThreadInvoker.InvokeEvent(SetSerialEMailParametersEvent, this, e);
    }

    public class SerialEMailParametersEventArgs : EventArgs
    {
      private readonly EMailManager _eMailManager;

      public SerialEMailParametersEventArgs(EMailManager _eMailManager)
      {
        this._eMailManager = _eMailManager;
      }

      public EMailManager EMailManager
      {
        get { return _eMailManager; }
      }
    }
  }

}
