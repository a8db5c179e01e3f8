/*
 * Provides a search-options dialog: Init fills a text box and four check boxes, and the public
 * properties read them back. Pressing the save button raises Saved and then closes the form. That
 * button carries DialogResult.OK, so WindowAccepted reports true afterwards, while the cancel
 * button closes with DialogResult.Cancel. Callers either handle Saved or check WindowAccepted
 * after the dialog returns.
 */
namespace Optima.Common.View.WinForms.Wydruki.EMail
{
	using System;
	using System.Windows.Forms;
	using Optima.Common;
	using Optima.Common.View.WinForms.Components;
	using Optima.Common.View.WinForms.Controls;
	using Optima.Common.View.WinForms.Controls.Ribbon;
	using Optima.Common.View.WinForms.Wydruki;

	[View(ViewId.KonfiguracjaSzablonuMailwyszukaj)]
	[Procedure(ProcedureId.KonfiguracjaSzablonuMailSzukaj)]
	public class KonfiguracjaSzablonuMailwyszukaj : OpForm
	{
		private System.ComponentModel.IContainer components;
		private OpRibbonPageGroup uxRibbonPageGroup;
		private OpImageListFromGlobalResource uxImageList;
		private OpLabel uxTekst_Prompt;
		private OpTextBox uxTekst;
		private OpCheckBox uxUwzgledniajProcedury;
		private OpCheckBox uxUwzgledniajSzablony;
		private OpCheckBox uxDokladnaZgodnosc;
		private OpCheckBox uxUwzgledniajWielkosc;
		private OpButton uxCancelButton;
		private OpButton uxSaveButton;

		public event EventHandler Saved;

		public KonfiguracjaSzablonuMailwyszukaj()
		{
			InitializeComponent();
		}

		public KonfiguracjaSzablonuMailwyszukaj(ViewContext context) : base(context)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only copies values into controls that InitializeComponent has already created, so call
		/// it after construction and before showing the form.
		/// </summary>
		public void Init(string tekst, bool uwzgledniajSzablony, bool uwzgledniajProcedury, bool uwzgledniajWielkoscLiter, bool dokladnaZgodnosc)
		{
			uxUwzgledniajSzablony.Checked = uwzgledniajSzablony;
			uxUwzgledniajProcedury.Checked = uwzgledniajProcedury;
			uxUwzgledniajWielkosc.Checked = uwzgledniajWielkoscLiter;
			uxDokladnaZgodnosc.Checked = dokladnaZgodnosc;
			uxTekst.Text = tekst;
		}

		/// <summary>
		/// Saved handlers run while the form is still open, so they can read the properties before
		/// Close runs.
		/// </summary>
		private void HandleButtonSaveClick(object sender, EventArgs args)
		{
			if (Saved != null)
			{
				Saved(this, new EventArgs());
			}

			Close();
		}

		private void HandleButtonCancelClick(object sender, EventArgs args)
		{
			Close();
		}

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Properties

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

		public bool UwzgledniajProcedury
		{
			get
			{
				return uxUwzgledniajProcedury.Checked;
			}
			set
			{
				uxUwzgledniajProcedury.Checked = value;
			}
		}

		/// <summary>
		/// True when the save button, or Enter through AcceptButton, set DialogResult to OK. Escape
		/// triggers the cancel button and leaves it false.
		/// </summary>
		public bool WindowAccepted { get { return DialogResult == DialogResult.OK ? true : false; } }
		/// <summary>
		/// Unlike Tekst and UwzgledniajProcedury, these three properties are read-only, so their
		/// values are set only through Init or by the user.
		/// </summary>
		public bool UwzgledniajSzablony { get { return uxUwzgledniajSzablony.Checked; } }
		public bool UwzgledniajWielkoscLiter { get { return uxUwzgledniajWielkosc.Checked; } }
		public bool DokladnaZgodnosc { get { return uxDokladnaZgodnosc.Checked; } }
		#endregion

		#region Designer

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(KonfiguracjaSzablonuMailwyszukaj));
			this.uxRibbonPageGroup = new OpRibbonPageGroup();
			this.uxImageList = new OpImageListFromGlobalResource(this.components);
			this.uxSaveButton = new OpButton();
			this.uxCancelButton = new OpButton();
			this.uxDokladnaZgodnosc = new OpCheckBox();
			this.uxUwzgledniajWielkosc = new OpCheckBox();
			this.uxUwzgledniajProcedury = new OpCheckBox();
			this.uxUwzgledniajSzablony = new OpCheckBox();
			this.uxTekst = new OpTextBox();
			this.uxTekst_Prompt = new OpLabel();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajSzablony)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajSzablony.Properties)).BeginInit();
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
			this.uxStatusMessageProvider.SetStatusMessage(this.uxUwzgledniajSzablony, resources.GetString("uxUwzgledniajSzablony.StatusMessage"));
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
			this.uxSaveButton.DialogResult = DialogResult.OK;
			this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
			this.uxSaveButton.Name = "uxSaveButton";
			this.uxSaveButton.Click += new EventHandler(this.HandleButtonSaveClick);
			// 
			// uxCancelButton
			// 
			resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
			this.uxCancelButton.DialogResult = DialogResult.Cancel;
			this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
			this.uxCancelButton.Name = "uxCancelButton";
			this.uxCancelButton.Click += new EventHandler(this.HandleButtonCancelClick);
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
			// uxUwzgledniajProcedury
			// 
			resources.ApplyResources(this.uxUwzgledniajProcedury, "uxUwzgledniajProcedury");
			this.uxUwzgledniajProcedury.Name = "uxUwzgledniajProcedury";
			this.uxUwzgledniajProcedury.Properties.Caption = resources.GetString("uxUwzgledniajProcedury.Properties.Caption");
			// 
			// uxUwzgledniajSzablony
			// 
			resources.ApplyResources(this.uxUwzgledniajSzablony, "uxUwzgledniajSzablony");
			this.uxUwzgledniajSzablony.Name = "uxUwzgledniajSzablony";
			this.uxUwzgledniajSzablony.Properties.Caption = resources.GetString("uxUwzgledniajSzablony.Properties.Caption");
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
			// KonfiguracjaSzablonuMailwyszukaj
			// 
			this.AcceptButton = this.uxSaveButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.uxCancelButton;
			this.Controls.Add(this.uxUwzgledniajProcedury);
			this.Controls.Add(this.uxSaveButton);
			this.Controls.Add(this.uxUwzgledniajSzablony);
			this.Controls.Add(this.uxUwzgledniajWielkosc);
			this.Controls.Add(this.uxDokladnaZgodnosc);
			this.Controls.Add(this.uxCancelButton);
			this.Controls.Add(this.uxTekst);
			this.Controls.Add(this.uxTekst_Prompt);
			this.FormBorderStyle = FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimumSize = this.Size;
			this.Name = "KonfiguracjaSzablonuMailwyszukaj";
			this.Controls.SetChildIndex(this.uxTekst_Prompt, 0);
			this.Controls.SetChildIndex(this.uxTekst, 0);
			this.Controls.SetChildIndex(this.uxCancelButton, 0);
			this.Controls.SetChildIndex(this.uxDokladnaZgodnosc, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxUwzgledniajWielkosc, 0);
			this.Controls.SetChildIndex(this.uxUwzgledniajSzablony, 0);
			this.Controls.SetChildIndex(this.uxSaveButton, 0);
			this.Controls.SetChildIndex(this.uxUwzgledniajProcedury, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajSzablony.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajSzablony)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxTekst.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
