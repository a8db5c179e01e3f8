using System.ComponentModel;
using System.Diagnostics;

namespace Optima.Common.View.WinForms.TraceListener
{
    #region Class: OptimaTraceListenerResources

    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    internal class OptimaTraceListenerResources
    {
        #region Constructors

        internal OptimaTraceListenerResources()
        {
        }

        #endregion

        #region Properties

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.TraceListener.OptimaTraceListenerResources", typeof(OptimaTraceListenerResources));
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }

            set { resourceCulture = value; }
        }

        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal static string DebugAssertBanner
        {
            get
            {
                return ResourceManager.GetString("DebugAssertBanner", resourceCulture);
            }
        }

        internal static string DebugAssertLongMessage
        {
            get
            {
                return ResourceManager.GetString("DebugAssertLongMessage", resourceCulture);
            }
        }

        internal static string DebugAssertShortMessage
        {
            get
            {
                return ResourceManager.GetString("DebugAssertShortMessage", resourceCulture);
            }
        }

        internal static string DebugAssertTitle
        {
            get
            {
                return ResourceManager.GetString("DebugAssertTitle", resourceCulture);
            }
        }

        internal static string DebugLaunchFailed
        {
            get
            {
                return ResourceManager.GetString("DebugLaunchFailed", resourceCulture);
            }
        }

        internal static string DebugLaunchFailedTitle
        {
            get
            {
                return ResourceManager.GetString("DebugLaunchFailedTitle", resourceCulture);
            }
        }

        internal static string DebugMessageTruncated
        {
            get
            {
                return ResourceManager.GetString("DebugMessageTruncated", resourceCulture);
            }
        }

        #endregion Properties
    }

    #endregion Class: OptimaTraceListenerResources
}
