/*
 * Exposes a COM-visible entry point that opens a named lookup list, built from up to three string
 * parameters, and lets the user pick an item on the application's main thread. When an item is
 * chosen, the requested fields of that item are returned as one string. Errors are reported
 * through the message shower instead of being thrown.
 */
using System;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.WinForms;
using System.Runtime.InteropServices;

namespace Optima.Common.View.WinForms
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("515F6C44-1EC8-4dd5-A872-9487671AA4B2")]
	[ComSourceInterfaces(typeof(Optima.Common.View.WinForms.COM2LookupEvents))]
	[ComVisible(true)]
	public class COM2LookupClass : Optima.Common.View.WinForms.COM2LookupInterface
	{
		public COM2LookupClass()
		{
		}

		public string ExecuteLookup(string ALookupName, string AParam1, string AParam2, string AParam3, string AResultFieldsName)
		{
			var result = "";
			try
			{
				using (ICallManager callManager = new CallManager())
				{
					var callLookup = CallRegistry.Instance.GetCallLookup(ALookupName)(AParam1, AParam2, AParam3);
					callManager.Init(callLookup);
					callLookup.AttatchManager(callManager);
					ActionSelectItemDelecate del = ActionSelectItem;
					// The selection runs on the main thread through the invoker, and the boxed
					// object it returns is unboxed to the bool that ActionSelectItem gives.
					var selected = (bool)OptimaContext.Instance.MainThreadInvoker.Invoke(del, new object[] { callLookup });
					if (selected)
					{
						result = callLookup.GetSelectedItemFields(AResultFieldsName);
					}
				}
			}
			catch (Exception ex)
			{
				OptimaContext.Instance.MessageShower.ShowMessage(ex);
			}
			// An empty string stands for both a cancelled selection and a failure.
			return result;
		}

		public bool ActionSelectItem(CallLookupList cll)
		{
			return cll.ActionSelectItem(string.Empty, 0);
		}
	}
}
