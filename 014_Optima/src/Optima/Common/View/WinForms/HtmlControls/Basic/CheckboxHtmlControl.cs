/*
 * Pairs an OpCheckBox with an input tag named after the checkbox's Name, and keeps a Value of any
 * type that is rendered into the value attribute.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Basic
{
    using System.Threading;

    public class CheckboxHtmlControl : BaseStylizedHtmlControl, Interfaces.IInputHtmlControl
    {
        /// <summary>
        /// Shared by all instances; Interlocked.Increment gives each created checkbox a distinct
        /// name, the first being htmlCheckBox-1.
        /// </summary>
        private static int uniqueIdCounter;
        private Controls.OpCheckBox innerCheckBox;
        private object value;

        public CheckboxHtmlControl(Controls.OpCheckBox checkBox)
        {
            this.innerCheckBox = checkBox;
        }

        public CheckboxHtmlControl(System.Windows.Forms.Control parent)
        {
            Controls.OpCheckBox check = new Controls.OpCheckBox();
            check.Name = "htmlCheckBox-" + Interlocked.Increment(ref uniqueIdCounter);
            this.innerCheckBox = check;
            // The created checkbox is added to the parent's Controls collection.
            parent.Controls.Add(this.innerCheckBox);
        }

        public override string Html
        {
            get
            {
                // A null Value renders as value="".
                return $"<input name=\"{this.innerCheckBox.Name}\" value=\"{this.Value}\" {this.StyleAttributes}/>";
            }
        }

        public object Value { get => this.value; set => this.value = value; }

        public string Text { get => innerCheckBox.Text; set => innerCheckBox.Text = value; }

        public Controls.OpCheckBox InnerCheckBox => innerCheckBox;
    }
}
