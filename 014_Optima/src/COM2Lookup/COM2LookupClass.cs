/*
 * Exposes a COM-visible lookup that builds a named lookup list from three parameters, runs item
 * selection on the main thread and returns the requested fields of the selected item. Any
 * exception is shown as a message rather than passed to the caller.
 */
using System;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic;
using Optima.Common.Logic.Filters;
using Optima.Common.View.WinForms;


namespace COM2Lookup
{
  [System.Runtime.InteropServices.ClassInterface(
  System.Runtime.InteropServices.ClassInterfaceType.None)]
  [System.Runtime.InteropServices.ComSourceInterfaces(
  typeof(COM2LookupEvents))]
  [System.Runtime.InteropServices.Guid("515F6C44-1EC8-4dd5-A872-9487671AA4B2")]
  [System.Runtime.InteropServices.ComVisible(true)]
  public class COM2LookupClass :
  COM2LookupInterface
  {
    public COM2LookupClass()
      : base()
    {
    }

    #region COM2LookupInterface Members

    public string ExecuteLookup(string ALookupName, string AParam1, string AParam2, string AParam3, string AResultFieldsName)
    {
      string result = "";
      try
      {
        using (ICallManager cm = new CallManager())
        {
          // The registry gives a callable for the lookup name that builds the list, and the
          // manager is initialised with that list before it is attached.
          CallLookupList cll = CallRegistry.Instance.GetCallLookup(ALookupName).Invoke(AParam1, AParam2, AParam3);
          cm.Init(cll);
          cll.AttatchManager(cm);
          ActionSelectItemDelecate actionSelectItem = new ActionSelectItemDelecate(ActionSelectItem);
          // Selection goes through the main-thread invoker, which returns the delegate's boolean
          // result boxed as an object.
          bool isSelected = (bool)OptimaContext.Instance.MainThreadInvoker.Invoke(actionSelectItem,
            new object[] { cll });
          if (isSelected)
          {
            result = cll.GetSelectedItemFields(AResultFieldsName);
          }
        }
      }
      catch (Exception ex)
      {
        OptimaContext.Instance.MessageShower.ShowMessage(ex);
      }
      // Stays empty when nothing is selected or an exception was shown.
      return result;
    }

    public bool ActionSelectItem(CallLookupList cll)
    {
      return cll.ActionSelectItem(string.Empty, 0);
    }

    #endregion
  }
}
