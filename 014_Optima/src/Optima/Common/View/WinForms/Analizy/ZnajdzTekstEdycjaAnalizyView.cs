/*
 * Runs a small fixed-border dialog with a text box, a checkbox and two radio buttons inside a
 * radio group, and exposes their values through properties. The constructor that takes a context
 * builds the controls first and then attaches a presenter. Callers pre-fill the controls with Init
 * and read the results back through the properties. WindowAccepted reports whether the dialog
 * closed with OK. The explicit interface members forward the view contract to the form's own
 * events, visibility and Close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;

using Optima.Common;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms.Analizy
{
    [View(ViewId.ZnajdzTekstEdycjaAnalizy)]
    [Procedure(ProcedureId.ZnajdzTekstEdycjaAnalizy)]
    public class ZnajdzTekstEdycjaAnalizyView : OpEditForm, IZnajdzTekstEdycjaAnalizyView, IEditView, IProceduralView, IView, IDisposable, IChangeableSessionView, ISessionView, ISavableView, IExtendedInitialableView, IInitialableView, IComplexView, IAfterLoadView, IIdentifiedView, ISupportLogView, IContextualView, ICanTrackSession, IValidatingView, IEditByKeyView
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, so no presenter is attached in
        /// that case.
        /// </summary>
        private ZnajdzTekstEdycjaAnalizyPresenter presenter;

        private IContainer components;

        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpImageListFromGlobalResource uxImageList;
        private OpLabel uxTekst_Prompt;
        private OpTextBox uxTekst;
        private OpCheckBox uxUwzgledniajWielkosc;
        private OpNewRadioGroup uxKierunek;
        private OpRadioButton uxWDol;
        private OpRadioButton uxWGore;

        public ZnajdzTekstEdycjaAnalizyView()
        {
            presenter = null;
            components = null;
            InitializeComponent();
        }

        public ZnajdzTekstEdycjaAnalizyView(ViewContext context)
            : base(context)
        {
            presenter = null;
            components = null;
            InitializeComponent();
            // The presenter is created only after InitializeComponent, so the controls it receives
            // through this view already exist.
            presenter = new ZnajdzTekstEdycjaAnalizyPresenter(this);
            AttachPresenter(presenter);
        }

        /// <summary>
        /// The wGore flag checks uxWGore when true and uxWDol when false. The other radio button is
        /// not touched here.
        /// </summary>
        public void Init(string tekst, bool wGore, bool uwzgledniajWielkoscLiter)
        {
            uxTekst.Text = tekst;
            if (wGore)
            {
               uxWGore.Checked = true;
            }
            else
            {
                uxWDol.Checked = true;
            }
            uxUwzgledniajWielkosc.Checked = uwzgledniajWielkoscLiter;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        public string Tekst
        {
            get
            {
                return uxTekst.Text;
            }
            set
            {
                uxTekst.Text = value;
            }
        }

        /// <summary>
        /// This is true only when DialogResult is OK, which InitializeComponent assigns to
        /// uxSaveButton. Cancel or closing the window gives false.
        /// </summary>
        public bool WindowAccepted
        {
            get
            {
                if (base.DialogResult == DialogResult.OK)
                    return true;
                else
                    return false;
            }
        }

        public bool UwzgledniajWielkoscLiter
        {
            get
            {
                return uxUwzgledniajWielkosc.Checked;
            }
        }

        /// <summary>
        /// This reads only uxWGore, so it is false whenever uxWDol is the checked button.
        /// </summary>
        public bool WGore
        {
            get
            {
                return uxWGore.Checked;
            }
        }

        /// <summary>
        /// Disposes the designer container, including uxImageList, before the base form disposes
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ZnajdzTekstEdycjaAnalizyView));
            uxRibbonPageGroup = new OpRibbonPageGroup();
            uxImageList = new OpImageListFromGlobalResource(components);
            uxKierunek = new OpNewRadioGroup();
            uxWDol = new OpRadioButton();
            uxWGore = new OpRadioButton();
            uxUwzgledniajWielkosc = new OpCheckBox();
            uxTekst = new OpTextBox();
            uxTekst_Prompt = new OpLabel();
            ((ISupportInitialize)uxValidationProvider).BeginInit();
            ((ISupportInitialize)uxStatusMessageProvider).BeginInit();
            ((ISupportInitialize)uxHotKeyProvider).BeginInit();
            ((ISupportInitialize)uxRibbon).BeginInit();
            ((ISupportInitialize)uxImageList).BeginInit();
            ((ISupportInitialize)uxKierunek).BeginInit();
            uxKierunek.SuspendLayout();
            ((ISupportInitialize)uxWDol.Properties).BeginInit();
            ((ISupportInitialize)uxWGore.Properties).BeginInit();
            ((ISupportInitialize)uxUwzgledniajWielkosc).BeginInit();
            ((ISupportInitialize)uxUwzgledniajWielkosc.Properties).BeginInit();
            ((ISupportInitialize)uxTekst.Properties).BeginInit();
            SuspendLayout();
            
            resources.ApplyResources(uxSaveButton, "uxSaveButton");
            uxSaveButton.DialogResult = DialogResult.OK;
            uxSaveButton.ImageOptions.Image = ((Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            uxSaveButton.ImageOptions.Location = ((ImageLocation)(2));
            resources.ApplyResources(uxCancelButton, "uxCancelButton");
            uxCancelButton.ImageOptions.Image = ((Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            uxCancelButton.ImageOptions.Location = ((ImageLocation)(2));
            uxRibbonToolsPage.Groups.AddRange(new RibbonPageGroup[] {
            uxRibbonPageGroup});
            resources.ApplyResources(uxRibbonToolsPage, "uxRibbonToolsPage");
            uxRibbonToolsPage.Visible = false;
            uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxKierunek, resources.GetString("uxKierunek.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxUwzgledniajWielkosc, resources.GetString("uxUwzgledniajWielkosc.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxTekst, resources.GetString("uxTekst.StatusMessage"));
            uxRibbon.ExpandCollapseItem.Id = 0;
            uxRibbon.Images = uxImageList;
            uxRibbon.LargeImages = uxImageList;
            resources.ApplyResources(uxRibbon, "uxRibbon");
            uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            resources.ApplyResources(uxKierunek, "uxKierunek");
            uxKierunek.CollapsingEnabled = false;
            uxKierunek.Controls.Add(uxWDol);
            uxKierunek.Controls.Add(uxWGore);
            uxKierunek.Name = "uxKierunek";
            uxKierunek.SelectedIndex = 0;
            uxKierunek.SelectedItem = uxWDol;
            uxKierunek.SelectedValue = true;
            resources.ApplyResources(uxWDol, "uxWDol");
            uxWDol.MenuManager = uxRibbon;
            uxWDol.Name = "uxWDol";
            uxWDol.Properties.Caption = resources.GetString("uxWDol.Properties.Caption");
            resources.ApplyResources(uxWGore, "uxWGore");
            uxWGore.MenuManager = uxRibbon;
            uxWGore.Name = "uxWGore";
            uxWGore.Properties.Caption = resources.GetString("uxWGore.Properties.Caption");
            resources.ApplyResources(uxUwzgledniajWielkosc, "uxUwzgledniajWielkosc");
            uxUwzgledniajWielkosc.Name = "uxUwzgledniajWielkosc";
            uxUwzgledniajWielkosc.Properties.Caption = resources.GetString("uxUwzgledniajWielkosc.Properties.Caption");
            resources.ApplyResources(uxTekst, "uxTekst");
            uxTekst.MenuManager = uxRibbon;
            uxTekst.Name = "uxTekst";
            uxTekst_Prompt.Appearance.Font = ((Font)(resources.GetObject("uxTekst_Prompt.Appearance.Font")));
            uxTekst_Prompt.Appearance.Options.UseFont = true;
            resources.ApplyResources(uxTekst_Prompt, "uxTekst_Prompt");
            uxTekst_Prompt.Name = "uxTekst_Prompt";
            resources.ApplyResources(this, "$this");
            Controls.Add(uxKierunek);
            Controls.Add(uxTekst);
            Controls.Add(uxUwzgledniajWielkosc);
            Controls.Add(uxTekst_Prompt);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            MinimumSize = Size;
            Name = "ZnajdzTekstEdycjaAnalizyView";
            Controls.SetChildIndex(uxTekst_Prompt, 0);
            Controls.SetChildIndex(uxUwzgledniajWielkosc, 0);
            Controls.SetChildIndex(uxCancelButton, 0);
            Controls.SetChildIndex(uxTekst, 0);
            Controls.SetChildIndex(uxRibbon, 0);
            Controls.SetChildIndex(uxKierunek, 0);
            Controls.SetChildIndex(uxSaveButton, 0);
            ((ISupportInitialize)uxValidationProvider).EndInit();
            ((ISupportInitialize)uxStatusMessageProvider).EndInit();
            ((ISupportInitialize)uxHotKeyProvider).EndInit();
            ((ISupportInitialize)uxRibbon).EndInit();
            ((ISupportInitialize)uxImageList).EndInit();
            ((ISupportInitialize)uxKierunek).EndInit();
            uxKierunek.ResumeLayout(false);
            ((ISupportInitialize)uxWDol.Properties).EndInit();
            ((ISupportInitialize)uxWGore.Properties).EndInit();
            ((ISupportInitialize)uxUwzgledniajWielkosc.Properties).EndInit();
            ((ISupportInitialize)uxUwzgledniajWielkosc).EndInit();
            ((ISupportInitialize)uxTekst.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Explicit interface events subscribe directly to the form's own Shown and Load events.
        /// </summary>
        event EventHandler IEditView.Shown
        {
            add { Shown += value; }
            remove { Shown -= value; }
        }

        event EventHandler IView.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }

        bool IView.Visible
        {
            get { return Visible; }
        }

        void IView.Close()
        {
            base.Close();
        }
    }
}
