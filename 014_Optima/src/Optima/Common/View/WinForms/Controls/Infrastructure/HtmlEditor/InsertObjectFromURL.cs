/*
 * A dialog that collects either a single-line value or a block of markup and hands it to
 * subscribers of ItemAccept. A radio group with item values 0 and 1 chooses the mode, and
 * switching it changes which of the two inputs is editable. On OK, markup (type 1) is parsed as
 * XML inside an html wrapper. It is accepted only when it is a single object or iframe element;
 * otherwise a warning appears and the dialog stays open. Subscribers read SelectedItemType and
 * ItemValue from the sender.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure.HtmlEditor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;
    using DevExpress.XtraEditors.Controls;
    using Optima.Common.View.WinForms.Properties;

    public class InsertObjectFromURL : OpForm
    {
        private IContainer components;

        private OpButton uxOk;

        private OpButton uxCancel;

        private OpLabel opLabel1;

        private OpTextBox opTextBox1;

        private OpLabel opLabel2;

        private OpTextArea opTextArea1;

        private OpRadioGroup opRadioGroup1;

        private OpRadioGroupItem uxObraz;

        private OpRadioGroupItem uxWstawPozostale;

        public InsertObjectFromURL()
        {
            components = null;
            InitializeComponent();
        }

        public InsertObjectFromURL(ViewContext context)
            : base(context)
        {
            components = null;
            InitializeComponent();

            // Only this constructor selects item 0. The designer already makes the text area
            // read-only, which matches that choice.
            opRadioGroup1.EditValue = 0;
        }

        /// <summary>
        /// Raised from the OK handler, with the dialog as sender, only when ItemValue is non-empty
        /// and, for markup, passed validation.
        /// </summary>
        public event EventHandler ItemAccept;

        private void opRadioGroup1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((int)opRadioGroup1.EditValue == 0)
            {
                opTextBox1.ReadOnly = false;
                opTextArea1.ReadOnly = true;
            }
            else
            {
                opTextBox1.ReadOnly = true;
                opTextArea1.ReadOnly = false;
            }
        }

        /// <summary>
        /// 0 means the text box supplies the value and 1 means the text area does. These match the
        /// Value of the two radio items set in InitializeComponent.
        /// </summary>
        public int SelectedItemType { get { return (int)opRadioGroup1.EditValue; } }

        public string ItemValue
        {
            get
            {
                // Both inputs are trimmed, so text made only of whitespace counts as empty.
                if (SelectedItemType == 0)
                    return opTextBox1.Text.Trim();
                else
                    return opTextArea1.Text.Trim();
            }
        }

        private void opOk_Click(object sender, EventArgs e)
        {
            // With an empty value or no subscribers, the dialog just closes without raising
            // ItemAccept.
            if (!string.IsNullOrEmpty(ItemValue) && ItemAccept != null)
            {
                if (SelectedItemType == 1)
                {
                    XmlDocument xml = new XmlDocument();
                    // With no resolver, no external DTDs or entities are fetched while the markup
                    // loads.
                    xml.XmlResolver = null;
                    try
                    {
                        // A bare allowfullscreen attribute is not valid XML, so it gets a value:
                        // allowfullscreen> becomes allowfullscreen="true">. Writing the change
                        // back to the text area means ItemValue, and so both LoadXml and the
                        // subscribers, see the rewritten text.
                        if (!ItemValue.Contains("allowfullscreen=") && ItemValue.Contains("allowfullscreen"))
                            opTextArea1.Text = ItemValue.Replace("allowfullscreen", "allowfullscreen=\"true\"");
                        // Wrapping the input in one root element lets several top-level nodes
                        // parse as a single document. The root's children are then what the user
                        // typed.
                        xml.LoadXml("<html>" + ItemValue + "</html>");
                        XmlNode node = xml.FirstChild;
                        // Text nodes count as children too, so "x<iframe/>" has two children and
                        // is rejected.
                        if (node.ChildNodes.Count != 1)
                        {
                            ViewManager.ShowMessage(Optima.Common.Messages.MessageType.Warning, Optima.Common.View.WinForms.Properties.Resources.InsertObjectFromURL_Obslugiwane_sa_tylko_tagi_object_i_iframe);
                            return;
                        }
                        else
                        {
                            if (node.ChildNodes[0].Name.ToLower() != "object" && node.ChildNodes[0].Name.ToLower() != "iframe")
                            {
                                ViewManager.ShowMessage(Optima.Common.Messages.MessageType.Warning, Optima.Common.View.WinForms.Properties.Resources.InsertObjectFromURL_Obslugiwane_sa_tylko_tagi_object_i_iframe);
                                return;
                            }
                        }
                    }
                    catch
                    {
                        // Any parse failure lands here and keeps the dialog open so the text can
                        // be corrected.
                        ViewManager.ShowMessage(Optima.Common.Messages.MessageType.Warning, Optima.Common.View.WinForms.Properties.Resources.InsertObjectFromURL_Wpisany_tekst_nie_jest_poprawna_skladnia_wezla_xml);
                        return;
                    }
                }
                ItemAccept(this, new EventArgs());
            }
            Close();
        }

        private void opCancel_Click(object sender, EventArgs e) { Close(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The two radio items get Value 0 and 1 here, which are the numbers SelectedItemType and
        /// the handlers compare against.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(InsertObjectFromURL));
            uxOk = new OpButton();
            uxCancel = new OpButton();
            opLabel1 = new OpLabel();
            opTextBox1 = new OpTextBox();
            opLabel2 = new OpLabel();
            opTextArea1 = new OpTextArea();
            opRadioGroup1 = new OpRadioGroup();
            uxObraz = new OpRadioGroupItem();
            uxWstawPozostale = new OpRadioGroupItem();
            ((ISupportInitialize)uxStatusMessageProvider).BeginInit();
            ((ISupportInitialize)uxHotKeyProvider).BeginInit();
            ((ISupportInitialize)uxRibbon).BeginInit();
            ((ISupportInitialize)opTextBox1.Properties).BeginInit();
            ((ISupportInitialize)opTextArea1.Properties).BeginInit();
            ((ISupportInitialize)opRadioGroup1.Properties).BeginInit();
            SuspendLayout();
            // 
            // uxRibbon
            // 
            uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(uxRibbon, "uxRibbon");
            // 
            // uxOk
            // 
            resources.ApplyResources(uxOk, "uxOk");
            uxOk.ImageOptions.Image = ((Image)(resources.GetObject("uxOk.ImageOptions.Image")));
            uxOk.Name = "uxOk";
            uxOk.Click += new EventHandler(opOk_Click);
            // 
            // uxCancel
            // 
            resources.ApplyResources(uxCancel, "uxCancel");
            uxCancel.ImageOptions.Image = ((Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
            uxCancel.Name = "uxCancel";
            uxCancel.Click += new EventHandler(opCancel_Click);
            // 
            // opLabel1
            // 
            resources.ApplyResources(opLabel1, "opLabel1");
            opLabel1.Name = "opLabel1";
            // 
            // opTextBox1
            // 
            resources.ApplyResources(opTextBox1, "opTextBox1");
            opTextBox1.MenuManager = uxRibbon;
            opTextBox1.Name = "opTextBox1";
            // 
            // opLabel2
            // 
            resources.ApplyResources(opLabel2, "opLabel2");
            opLabel2.Name = "opLabel2";
            // 
            // opTextArea1
            // 
            resources.ApplyResources(opTextArea1, "opTextArea1");
            opTextArea1.MenuManager = uxRibbon;
            opTextArea1.Name = "opTextArea1";
            opTextArea1.Properties.ReadOnly = true;
            opTextArea1.Properties.ScrollBars = ScrollBars.None;
            // 
            // opRadioGroup1
            // 
            resources.ApplyResources(opRadioGroup1, "opRadioGroup1");
            opRadioGroup1.Name = "opRadioGroup1";
            opRadioGroup1.Properties.Appearance.Options.UseBackColor = true;
            opRadioGroup1.Properties.Items.AddRange(new RadioGroupItem[] { uxObraz, uxWstawPozostale });
            opRadioGroup1.SelectedIndexChanged += new EventHandler(opRadioGroup1_SelectedIndexChanged);
            // 
            // uxObraz
            // 
            resources.ApplyResources(uxObraz, "uxObraz");
            uxObraz.Value = 0;
            // 
            // uxWstawPozostale
            // 
            resources.ApplyResources(uxWstawPozostale, "uxWstawPozostale");
            uxWstawPozostale.Value = 1;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            AutoValidate = AutoValidate.EnablePreventFocusChange;
            Controls.Add(opRadioGroup1);
            Controls.Add(opTextArea1);
            Controls.Add(opLabel2);
            Controls.Add(opTextBox1);
            Controls.Add(opLabel1);
            Controls.Add(uxCancel);
            Controls.Add(uxOk);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InsertObjectFromURL";
            Controls.SetChildIndex(uxOk, 0);
            Controls.SetChildIndex(uxRibbon, 0);
            Controls.SetChildIndex(uxCancel, 0);
            Controls.SetChildIndex(opLabel1, 0);
            Controls.SetChildIndex(opTextBox1, 0);
            Controls.SetChildIndex(opLabel2, 0);
            Controls.SetChildIndex(opTextArea1, 0);
            Controls.SetChildIndex(opRadioGroup1, 0);
            ((ISupportInitialize)uxStatusMessageProvider).EndInit();
            ((ISupportInitialize)uxHotKeyProvider).EndInit();
            ((ISupportInitialize)uxRibbon).EndInit();
            ((ISupportInitialize)opTextBox1.Properties).EndInit();
            ((ISupportInitialize)opTextArea1.Properties).EndInit();
            ((ISupportInitialize)opRadioGroup1.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
