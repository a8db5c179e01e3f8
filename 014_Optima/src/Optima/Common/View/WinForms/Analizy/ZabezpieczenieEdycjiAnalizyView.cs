/*
 * Password dialog for protecting an analysis against editing. The constructor stores the procedure
 * id, creates the presenter and attaches it. Init keeps the protection flag and the stored
 * password in fields. Haslo reads and writes the masked text box. WindowAccepted reports whether
 * the form was closed with OK.
 */
using System;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.Logic.Analizy;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors.DXErrorProvider;
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Analizy
{
	[Procedure(ProcedureId.ZabezpieczenieEdycjiAnalizy)]
	[View(ViewId.ZabezpieczenieEdycjiAnalizy)]
	public class ZabezpieczenieEdycjiAnalizyView : OpEditForm, IZabezpieczenieEdycjiAnalizyView
	{
		#region Pola

		private ProcedureId procId;
		private ZabezpieczenieEdycjiAnalizyPresenter _presenter;
		private bool zabezpieczony;
		private string haslo;

		private System.ComponentModel.IContainer components = null;
		private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
		private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageList;
		private Optima.Common.View.WinForms.Controls.OpLabel uxHaslo_Prompt;
		private Optima.Common.View.WinForms.Controls.OpTextBox uxHaslo;
		
		#endregion
		#region Konstruktory
		
		/// <summary>
		/// Parameterless constructor: no presenter is created or attached, and ProcedureId keeps
		/// its default value.
		/// </summary>
		public ZabezpieczenieEdycjiAnalizyView()
		{
			_presenter = null;
			InitializeComponent();			
		}

		public ZabezpieczenieEdycjiAnalizyView(
			ViewContext context,
			ProcedureId idProc)
			: base(context)
		{
			InitializeComponent();

			
			this.procId = idProc;

			_presenter = new ZabezpieczenieEdycjiAnalizyPresenter(this);

			// The presenter is created only after InitializeComponent, so the controls it may use
			// already exist.
			AttachPresenter(_presenter);

		}
		
		#region IView Members

		event EventHandler IView.Load
		{
			add { this.Load += value; }
			remove { this.Load -= value; }
		}

		bool IView.Visible
		{
			get { return base.Visible; }
		}

		void IView.Close()
		{
			this.Close();
		}

		#endregion

		#endregion

		#region Implementacja IView

		event EventHandler IEditView.Shown
		{
			add { this.Shown += value; }
			remove { this.Shown -= value; }
		}

		#endregion

		#region Nadpisywanie	

		/// <summary>
		/// Returns the id passed to the constructor, or the default value when the parameterless
		/// constructor was used.
		/// </summary>
		public override ProcedureId ProcedureId
		{
			get { return procId; }
		}

		/// <summary>
		/// Only stores both values in fields; nothing on the form is changed here.
		/// </summary>
		public void Init(bool zabezpieczony, string haslo)
		{
			this.zabezpieczony = zabezpieczony;
			this.haslo = haslo;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The '*' mask is set when the form loads, after the base OnLoad has run.
			this.uxHaslo.Properties.PasswordChar = '*';
			
		}

		#endregion

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
		}

		#region Properties	

		public string Haslo
		{
			get { return uxHaslo.Text; }
			set { uxHaslo.Text = value; }
		}

		/// <summary>
		/// uxSaveButton has DialogResult.OK, so this is true after Save; Cancel or closing the
		/// window leaves another result and gives false.
		/// </summary>
		public bool WindowAccepted
		{
			get
			{
				if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
					return true;
				else
					return false;
			}
		}

		#endregion

		#region Komponenty

		/// <summary>
		/// The password box accepts at most 30 characters (MaxLength).
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ZabezpieczenieEdycjiAnalizyView));
			this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
			this.uxImageList = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
			this.uxHaslo = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.uxHaslo_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHaslo.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uxSaveButton
			// 
			resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
			this.uxSaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.uxSaveButton.Image = "Wybor32";
			this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
			this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			// 
			// uxCancelButton
			// 
			resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
			this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
			this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			// 
			// uxRibbonToolsPage
			// 
			this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
				this.uxRibbonPageGroup});
			resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
			this.uxRibbonToolsPage.Visible = false;
			// 
			// uxAnalysesButtonItem
			// 
			this.uxAnalysesButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// uxAnalysesBiButtonItem
			// 
			this.uxAnalysesBiButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxHaslo, resources.GetString("uxHaslo.StatusMessage"));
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
			// uxHaslo
			// 
			resources.ApplyResources(this.uxHaslo, "uxHaslo");
			this.uxHaslo.Name = "uxHaslo";
			this.uxHaslo.Properties.MaxLength = 30;
			// 
			// uxHaslo_Prompt
			// 
			this.uxHaslo_Prompt.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxHaslo_Prompt.Appearance.Font")));
			this.uxHaslo_Prompt.Appearance.Options.UseFont = true;
			resources.ApplyResources(this.uxHaslo_Prompt, "uxHaslo_Prompt");
			this.uxHaslo_Prompt.Name = "uxHaslo_Prompt";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.uxHaslo);
			this.Controls.Add(this.uxHaslo_Prompt);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimumSize = this.Size;
			this.Name = "ZabezpieczenieEdycjiAnalizyView";
			this.SupportAnalyses = false;
			this.SupportPrinting = PrintingModes.None;
			this.Controls.SetChildIndex(this.uxHaslo_Prompt, 0);
			this.Controls.SetChildIndex(this.uxHaslo, 0);
			this.Controls.SetChildIndex(this.uxCancelButton, 0);
			this.Controls.SetChildIndex(this.uxSaveButton, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHaslo.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

	}
}
