/*
 * A WinForms dialog that collects search settings for analyses: a search text and five check boxes
 * (procedures, analyses, contexts, letter case, exact match). The caller fills it through Init or
 * the two setters, shows it, and reads the getters after it closes. The two-argument constructor
 * also creates a presenter that receives this view through IParametrySzukaniaAnalizView. The save
 * button raises Saved and then closes the form. Its DialogResult of OK is what makes
 * WindowAccepted true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms.Analizy
{

	/// <summary>
	/// Kontrolka typu Form zawierająca wszystkie potrzebne kontrolki do określenia parametrów szukania wewnątrz
	/// analiz (nazwy, treści i kategorie, aktywne kategorie)
	/// </summary>
	[Optima.Common.Procedure(ProcedureId.Analizy)]
	[View(ViewId.FindAnalysisParameters)]
	public class ParametrySzukaniaAnalizView : OpForm, IParametrySzukaniaAnalizView
	{
		/// <summary>
		/// Only the two-argument constructor creates this; after the parameterless constructor it
		/// stays null.
		/// </summary>
		private Presenters.ParametrySzukaniaAnalizPresenter presenter;

		/// <summary>
		/// Zdarzenie wywoływane po zatwierdzeniu parametrów przyciskiem zapisu
		/// </summary>
		public EventHandler Saved;

		/// <summary>
		/// Starts as Analizy; the two-argument constructor replaces it with the caller's procedure
		/// after the controls are built.
		/// </summary>
		private ProcedureId procedureId;
		private System.ComponentModel.IContainer components;
		private OpRibbonPageGroup uxRibbonPageGroup;
		private OpImageListFromGlobalResource uxImageList;
		private OpLabel uxTekst_Prompt;
		private OpTextBox uxTekst;
		private OpCheckBox uxUwzgledniajProcedury;
		private OpCheckBox uxUwzgledniajAnalizy;
		private OpCheckBox uxUwzgledniajKonteksty;
		private OpCheckBox uxDokladnaZgodnosc;
		private OpCheckBox uxUwzgledniajWielkosc;
		private OpGroup uxUwzgledniaj_Grupa;
		private OpButton uxCancelButton;
		private OpButton uxSaveButton;

		public string Tekst
		{
			get { return this.uxTekst.Text;}
			set { this.uxTekst.Text = value;}
		}

		public bool UwzgledniajProcedury
		{
			get { return this.uxUwzgledniajProcedury.Checked;}
			set { this.uxUwzgledniajProcedury.Checked = value; }
		}

		/// <summary>
		/// Czy okno zostało zatwierdzone
		/// </summary>
		public bool WindowAccepted
		{
			get
			{
				// Only the save button carries DialogResult.OK, and it is also the AcceptButton,
				// so pressing Enter counts as accepting.
				if (this.DialogResult == DialogResult.OK)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// This and the next three flags have no setters, so Init is the only way to preset them
		/// from outside.
		/// </summary>
		public bool UwzgledniajAnalizy
		{
			get { return this.uxUwzgledniajAnalizy.Checked;}
		}

		public bool UwzgledniajKonteksty
		{
			get { return this.uxUwzgledniajKonteksty.Checked;}
		}

		public bool UwzgledniajWielkoscLiter
		{
			get { return this.uxUwzgledniajWielkosc.Checked; }
		}

		public bool DokladnaZgodnosc { get { return this.uxDokladnaZgodnosc.Checked; } }

		/// <summary>
		/// Konstruktor parametru szukania
		/// </summary>
		public ParametrySzukaniaAnalizView()
		{
			this.presenter = null;
			this.procedureId = ProcedureId.Analizy;
			this.components = null;
			InitializeComponent();
        }

		/// <summary>
		/// Konstruktor parametru szukania z określeniem kontekstu i procedury otwarcia.
		/// </summary>
		/// <param name="context">Kontekst w ktorym nastapilo otwarcie okna</param>
		/// <param name="proc">Procedura, z ktorej nastąpiło otwarcie okna</param>
		public ParametrySzukaniaAnalizView(ViewContext context, ProcedureId proc)
			: base(context)
		{
			this.presenter = null;
			this.procedureId = ProcedureId.Analizy;
			this.components = null;
            InitializeComponent();
			this.procedureId = proc;
			// Created after InitializeComponent, so every control already exists if the presenter
			// reads the view while it is constructed.
			this.presenter = new ParametrySzukaniaAnalizPresenter((IParametrySzukaniaAnalizView)this);
		}

		/// <summary>
		/// Sets all six inputs in one call, overwriting whatever the controls held before.
		/// </summary>
		public void Init(string tekst, bool uwzgledniajAnalizy, bool uwzgledniajKonteksty, bool uwzgledniajProcedury, bool uwzgledniajWielkoscLiter, bool dokladnaZgodnosc)
		{
			this.uxUwzgledniajAnalizy.Checked = uwzgledniajAnalizy;
			this.uxUwzgledniajKonteksty.Checked = uwzgledniajKonteksty;
			this.uxUwzgledniajProcedury.Checked = uwzgledniajProcedury;
			this.uxUwzgledniajWielkosc.Checked = uwzgledniajWielkoscLiter;
			this.uxDokladnaZgodnosc.Checked = dokladnaZgodnosc;
			this.uxTekst.Text = tekst;
		}

		/// <summary>
		/// Identyfikator procedury z ktorej nastąpilo otwarcie okna
		/// </summary>
		public override ProcedureId ProcedureId
		{
			get { return this.procedureId; }
		}

		#region Private methods

		private void uxSaveButton_Click(object sender, EventArgs e)
		{
			// Saved handlers run before Close, while the form is still open, so they can read the
			// properties from the live controls.
			if (this.Saved != null)
				this.Saved(this, new EventArgs());
			this.Close();
		}

		/// <summary>
		/// The button's DialogResult is Cancel, so after this close WindowAccepted returns false.
		/// </summary>
		private void uxCancelButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns the image list created with it in InitializeComponent, so disposing
			// it releases that list too.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ParametrySzukaniaAnalizView));
			this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
			this.uxImageList = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
			this.uxSaveButton = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxCancelButton = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxDokladnaZgodnosc = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.uxUwzgledniajWielkosc = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.uxUwzgledniaj_Grupa = new Optima.Common.View.WinForms.Controls.OpGroup();
			this.uxUwzgledniajProcedury = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.uxUwzgledniajAnalizy = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.uxUwzgledniajKonteksty = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.uxTekst = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxTekst_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniaj_Grupa)).BeginInit();
			this.uxUwzgledniaj_Grupa.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajAnalizy)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajAnalizy.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajKonteksty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajKonteksty.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxTekst.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uxStatusMessageProvider
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxDokladnaZgodnosc, resources.GetString("uxDokladnaZgodnosc.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxUwzgledniajWielkosc, resources.GetString("uxUwzgledniajWielkosc.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxUwzgledniajProcedury, resources.GetString("uxUwzgledniajProcedury.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxUwzgledniajAnalizy, resources.GetString("uxUwzgledniajAnalizy.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxUwzgledniajKonteksty, resources.GetString("uxUwzgledniajKonteksty.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxTekst, resources.GetString("uxTekst.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.Images = this.uxImageList;
			this.uxRibbon.LargeImages = this.uxImageList;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxRibbonPageGroup
			// 
			this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
			// 
			// uxSaveButton
			// 
			resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
			this.uxSaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
			this.uxSaveButton.Name = "uxSaveButton";
			this.uxSaveButton.Click += new System.EventHandler(this.uxSaveButton_Click);
			// 
			// uxCancelButton
			// 
			resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
			this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
			this.uxCancelButton.Name = "uxCancelButton";
			this.uxCancelButton.Click += new System.EventHandler(this.uxCancelButton_Click);
			// 
			// uxDokladnaZgodnosc
			// 
			resources.ApplyResources(this.uxDokladnaZgodnosc, "uxDokladnaZgodnosc");
			this.uxDokladnaZgodnosc.Name = "uxDokladnaZgodnosc";
			this.uxDokladnaZgodnosc.Properties.Caption = resources.GetString("uxDokladnaZgodnosc.Properties.Caption");
			// 
			// uxUwzgledniajWielkosc
			// 
			resources.ApplyResources(this.uxUwzgledniajWielkosc, "uxUwzgledniajWielkosc");
			this.uxUwzgledniajWielkosc.Name = "uxUwzgledniajWielkosc";
			this.uxUwzgledniajWielkosc.Properties.Caption = resources.GetString("uxUwzgledniajWielkosc.Properties.Caption");
			// 
			// uxUwzgledniaj_Grupa
			// 
			this.uxUwzgledniaj_Grupa.Controls.Add(this.uxUwzgledniajProcedury);
			this.uxUwzgledniaj_Grupa.Controls.Add(this.uxUwzgledniajAnalizy);
			this.uxUwzgledniaj_Grupa.Controls.Add(this.uxUwzgledniajKonteksty);
			resources.ApplyResources(this.uxUwzgledniaj_Grupa, "uxUwzgledniaj_Grupa");
			this.uxUwzgledniaj_Grupa.Name = "uxUwzgledniaj_Grupa";
			// 
			// uxUwzgledniajProcedury
			// 
			resources.ApplyResources(this.uxUwzgledniajProcedury, "uxUwzgledniajProcedury");
			this.uxUwzgledniajProcedury.Name = "uxUwzgledniajProcedury";
			this.uxUwzgledniajProcedury.Properties.Caption = resources.GetString("uxUwzgledniajProcedury.Properties.Caption");
			// 
			// uxUwzgledniajAnalizy
			// 
			resources.ApplyResources(this.uxUwzgledniajAnalizy, "uxUwzgledniajAnalizy");
			this.uxUwzgledniajAnalizy.Name = "uxUwzgledniajAnalizy";
			this.uxUwzgledniajAnalizy.Properties.Caption = resources.GetString("uxUwzgledniajAnalizy.Properties.Caption");
			// 
			// uxUwzgledniajKonteksty
			// 
			resources.ApplyResources(this.uxUwzgledniajKonteksty, "uxUwzgledniajKonteksty");
			this.uxUwzgledniajKonteksty.Name = "uxUwzgledniajKonteksty";
			this.uxUwzgledniajKonteksty.Properties.Caption = resources.GetString("uxUwzgledniajKonteksty.Properties.Caption");
			// 
			// uxTekst
			// 
			resources.ApplyResources(this.uxTekst, "uxTekst");
			this.uxTekst.MenuManager = this.uxRibbon;
			this.uxTekst.Name = "uxTekst";
			// 
			// uxTekst_Prompt
			// 
			this.uxTekst_Prompt.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxTekst_Prompt.Appearance.Font")));
			this.uxTekst_Prompt.Appearance.Options.UseFont = true;
			resources.ApplyResources(this.uxTekst_Prompt, "uxTekst_Prompt");
			this.uxTekst_Prompt.Name = "uxTekst_Prompt";
			// 
			// ParametrySzukaniaAnalizView
			// 
			this.AcceptButton = this.uxSaveButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.uxCancelButton;
			this.Controls.Add(this.uxSaveButton);
			this.Controls.Add(this.uxUwzgledniajWielkosc);
			this.Controls.Add(this.uxDokladnaZgodnosc);
			this.Controls.Add(this.uxCancelButton);
			this.Controls.Add(this.uxUwzgledniaj_Grupa);
			this.Controls.Add(this.uxTekst);
			this.Controls.Add(this.uxTekst_Prompt);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimumSize = this.Size;
			this.Name = "ParametrySzukaniaAnalizView";
			this.Controls.SetChildIndex(this.uxTekst_Prompt, 0);
			this.Controls.SetChildIndex(this.uxTekst, 0);
			this.Controls.SetChildIndex(this.uxUwzgledniaj_Grupa, 0);
			this.Controls.SetChildIndex(this.uxCancelButton, 0);
			this.Controls.SetChildIndex(this.uxDokladnaZgodnosc, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxUwzgledniajWielkosc, 0);
			this.Controls.SetChildIndex(this.uxSaveButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniaj_Grupa)).EndInit();
			this.uxUwzgledniaj_Grupa.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajAnalizy.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajAnalizy)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajKonteksty.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajKonteksty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxTekst.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#endregion

		#region IView Members

		/// <summary>
		/// Zdarzenie wywoływane jednorazowo przy załadowaniu nowego okna
		/// </summary>
		event EventHandler IView.Load
		{
			// Forwards IView.Load subscriptions to the form's own Load event, so interface
			// subscribers get the normal form load.
			add { this.Load += value; }
			remove { this.Load -= value; }
		}

		/// <summary>
		/// Określenie widoczności formularza
		/// </summary>
		bool IView.Visible
		{
			get { return this.Visible; }
		}

		/// <summary>
		/// Zamknij formularz
		/// </summary>
		void IView.Close()
		{
			// The explicit interface member lets callers holding only IView close the form through
			// the normal Form.Close path.
			this.Close();
		}
		#endregion

	}
}
