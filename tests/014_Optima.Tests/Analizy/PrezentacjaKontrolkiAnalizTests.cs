/*
 * Checks the lookup text box on the analysis parameter panel. The test registers its own two-item
 * lookup list under a name, and a parameter's Lookup string refers to that name. A panel is then
 * built over the parameter on a form that is already shown. Each step types a code into the
 * panel's text box, validates the form, and reads the code and ID that the parameter now holds.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View;
using Optima.Common.View.WinForms.Components;
using OpTextBox = Optima.Common.View.WinForms.Controls.OpTextBox;
using Priteno.Common.View.WinForms.Analizy;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The parameter panel of an analysis's results: a lookup parameter's code typed into its text box is looked up
    /// when the box is validated, and the parameter takes the code and ID of the item found.
    /// </summary>
    public class PrezentacjaKontrolkiAnalizTests
    {
        /// <summary>A list of two contractors: A (ID 1) and B (ID 2).</summary>
        private sealed class Contractors : CallLookupList
        {
            public Contractors(string p1, string p2, string p3) : base(p1, p2, p3) { }
            /// <summary>
            /// Keeps the code and ID exactly as they are passed in.
            /// </summary>
            public override bool ActionInit(string code, int id) { Code = code; ID = id; return true; }
            /// <summary>
            /// Gives ID 1 to "A" and ID 2 to any other code, "B" included.
            /// </summary>
            public override bool ActionAcceptCode(string code) { Code = code; ID = code == "A" ? 1 : 2; return true; }
        }

        /// <summary>
        /// Every member is empty, so any call made through the manager does nothing.
        /// </summary>
        private sealed class Manager : ICallManager
        {
            public void Init(CallLookupList callLookup) { }
            public void PerformLookup(CallLookupList callLookup) { }
            public void Init(CallView callView) { }
            public void CallView(CallView callView) { }
            public void Dispose() { }
        }

        /// <summary>
        /// Saving the layout does nothing, and each value change returns a new empty list.
        /// </summary>
        private sealed class Presenter : IKontrolkiParametrowPresenter
        {
            public string Layout { get; set; }
            public void ZapiszLayout() { }
            public List<DynamicParameter> ZmianaWartosciKontrolki() => new List<DynamicParameter>();
        }

        /// <summary>A code is typed (B) or the box cleared, then the starting code A is typed back.</summary>
        [Theory]
        [InlineData("B", 2)]
        [InlineData("", 0)]
        public void TypingTheFirstCodeBackTakesItsIdAgain(string first, int firstId)
        {
            // Registered under the name used in the parameter's Lookup string. This line runs once
            // for each theory case.
            CallRegistry.Instance.RegisterCallLookup("TESTS014CONTRACTORS", (a, b, c) => new Contractors(a, b, c));
            var parameter = new DynamicParameter
            {
                Name = "KNT",
                ControlType = DynamicParameterControlType.LookupText,
                Lookup = new DynamicParameterLookup("(OP_LIST|TESTS014CONTRACTORS())"),
                ComplexValueCode = "A",
                ComplexValueID = 1,
            };

            using (var form = new Form { ClientSize = new Size(600, 300) })
            using (var split = new SplitContainerControl { Dock = DockStyle.Fill })
            using (var layout = new LayoutControl { Dock = DockStyle.Fill })
            using (var status = new OpStatusMessageProvider())
            {
                split.Panel1.Controls.Add(layout);
                form.Controls.Add(split);
                // The form is shown before the panel is built, so the panel's controls are added
                // to a form that is already on screen.
                form.Show();
                var panel = new PrezentacjaKontrolkiAnaliz(new Dictionary<string, DynamicParameter> { { parameter.Name, parameter } },
                    split, layout, status, new Presenter(), new Manager(), false, new SizeF(1, 1));
                // The panel names the box after the parameter, as "KNT" plus "TextBox".
                var textBox = (OpTextBox)form.Controls.Find("KNTTextBox", true).Single();

                textBox.Text = first;
                form.ValidateChildren();
                // For "B" the list gives ID 2. For the cleared box the expected ID is 0.
                Assert.Equal(firstId, parameter.ComplexValueID);

                // Typing the starting code back should restore ID 1 whatever the first step
                // changed.
                textBox.Text = "A";
                form.ValidateChildren();

                Assert.Equal("A", parameter.ComplexValueCode);
                Assert.Equal(1, parameter.ComplexValueID);
                // The panel is disposed inside the using block, before the form and layout it was
                // built on.
                panel.Dispose();
            }
        }
    }
}
