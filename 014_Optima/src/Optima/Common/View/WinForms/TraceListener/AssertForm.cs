/*
 * Modal dialog that shows one assert and reports which of its four buttons the user pressed. Each
 * button is mapped to an AssertResult. The designer's shared click handler looks up the sender,
 * stores that value and closes the form, and Fail returns it once ShowDialog comes back.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Permissions;
using System.Windows.Forms;
using Optima.Common.DesignByContract;

namespace Optima.Common.View.WinForms.TraceListener
{
    public partial class AssertForm : Form
    {
        #region Constructors

        public AssertForm()
        {
            // result changes only through the button click handler.
            result = AssertResult.Ignore;
            buttonResults = new Dictionary<object, AssertResult>();
            components = null;

            InitializeComponent();

            // The buttons exist only after InitializeComponent, so the mapping has to be filled
            // afterwards.
            buttonResults.Add(uxAbort, AssertResult.Abort);
            buttonResults.Add(uxIgnore, AssertResult.Ignore);
            buttonResults.Add(uxIgnoreAll, AssertResult.IgnoreAll);
            buttonResults.Add(uxDebug, AssertResult.Debug);
        }

        #endregion

        #region Properties

        private AssertResult result;

        private readonly IDictionary<object, AssertResult> buttonResults;

        #endregion

        #region Methods

        /// <summary>
        /// Blocks until the dialog closes and returns the result last stored by a button click.
        /// </summary>
        public AssertResult Fail(AssertMessage message)
        {
            ShowMessage(message);
            ShowDialog();
            return result;
        }

        private void ShowMessage(AssertMessage message)
        {
            // Shows the short Class.Method name, not the formatted frame with parameters and file.
            uxMethod.Text = message.MethodName;
            uxMessage.Text = message.Message;
            uxAdditionalMessage.Text = message.DetailMessage;
            uxLine.Text = message.LineContent;
            uxStack.Text = message.StackTrace;
        }

        #endregion

        #region IDispose Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
