/*
 * Collects values for a printout's dynamic parameters in a dialog and saves them to the registry
 * when the user accepts. The constructor builds a ParametryDynamiczneWydrukowPresenter from the
 * printout, the variables and the selections. It then passes the parameter dictionary and that
 * presenter to a PrezentacjaKontrolkiAnaliz panel, which builds the editors inside layoutControl1
 * and reports validation errors. After load, the form height is fitted once to the panel.
 * Accepting validates through the panel, saves each parameter and closes; closing with an OK
 * result is refused while validation messages remain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using System.Windows.Forms;
using Optima.Common.View;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Optima.Common.Helpers;
using Optima.Common.Messages;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.WinForms.Analizy;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Properties;

using PrezentacjaKontrolkiAnaliz = Priteno.Common.View.WinForms.Analizy.PrezentacjaKontrolkiAnaliz;
namespace Optima.Common.View.WinForms.Wydruki
{
	/// <summary>
	/// Serves the view layer through IParametryDynamiczneWydrukowView; the explicit IView members
	/// at the end forward to the form's own Load event, Visible and Close.
	/// </summary>
	[ViewAttribute(ViewId.ParametryDynamiczneWydrukow)]
	[ProcedureAttribute(ProcedureId.ParametryDynamiczneWydrukow)]	
	public class ParametryDynamiczneWydrukow : OpForm, IParametryDynamiczneWydrukowView
	{
		#region Fields		

		private ParametryDynamiczneWydrukowPresenter presenter;

		/// <summary>
		/// Słownik zmiennych dynamicznych
		/// </summary>
		private IDictionary<string, DynamicVariable> systemowySlownikZmiennychDynamicznych;

		/// <summary>
		/// Słownik parametrów dynamicznych
		/// </summary>
		private IDictionary<string, DynamicParameter> systemowySlownikParametrow;

		private Wydruk wydruk;

		/// <summary>
		/// Selected objects from the caller; kept on the form and also handed to the presenter.
		/// </summary>
		private IList<object> zaznaczenia;

		private PrezentacjaKontrolkiAnaliz prezentacjaKontrolki;

		private ViewContext m_Context;

		/// <summary>
		/// Set in OnLoad; until then RecalculateSizes returns at once, so SizeChanged events raised
		/// while the designer layout is applied do not resize the form.
		/// </summary>
		private bool m_PierwszeShowZakonczone;

        /// <summary>
        /// Turns true after the first height fit, so the height is set only once and later resizing
        /// by the user is left alone.
        /// </summary>
        private bool isDynamicHeight = false;

		private System.ComponentModel.IContainer components;
		private Controls.OpButton uxCancel;
		private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageListFromGlobalResource1;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private Controls.OpButton uxAccept;
		#endregion

		#region Constructors

		/// <summary>
		/// Builds only the designer layout; printout, presenter and panel stay null.
		/// </summary>
		public ParametryDynamiczneWydrukow()
		{
			presenter = null;
			systemowySlownikZmiennychDynamicznych = null;
			systemowySlownikParametrow = null;
			wydruk = null;
			zaznaczenia = null;
			m_PierwszeShowZakonczone = false;
            isDynamicHeight = false;
			components = null;

			InitializeComponent();
		}

		public ParametryDynamiczneWydrukow(ViewContext context, Wydruk wydruk, IDictionary<string, DynamicParameter> parametryDynamiczne,
										   IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia)
			: base(context)
		{
			presenter = null;
			systemowySlownikZmiennychDynamicznych = null;
			systemowySlownikParametrow = null;
			this.wydruk = null;
			this.zaznaczenia = null;
			m_PierwszeShowZakonczone = false;
            isDynamicHeight = false;
			components = null;

			InitializeComponent();
			m_Context = context;
			this.wydruk = wydruk;
			systemowySlownikZmiennychDynamicznych = zmienneDynamiczne;
			// The panel and the registry save both work on the passed parameter dictionary.
			systemowySlownikParametrow = parametryDynamiczne;
			this.zaznaczenia = zaznaczenia;
			// The presenter must exist before the panel, because the panel takes it as a
			// constructor argument.
			presenter = new ParametryDynamiczneWydrukowPresenter(wydruk, this, zmienneDynamiczne, zaznaczenia);
			if (prezentacjaKontrolki != null) prezentacjaKontrolki.Dispose();
			prezentacjaKontrolki = new PrezentacjaKontrolkiAnaliz(systemowySlownikParametrow, new SplitContainerControl(), layoutControl1,
																  uxStatusMessageProvider, presenter,
																  new CallManager(ViewManager, this), true, ScaleFactor);
            prezentacjaKontrolki.ViewManager = ViewManager;
		} 
		#endregion

		#region Methods

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			// Releases the panel when the form closes, before the base class handles the close.
			if (prezentacjaKontrolki != null) prezentacjaKontrolki.Dispose();
			base.OnClosed(e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// uxAccept's DialogResult is OK, so any close carrying an OK result runs the panel's
			// validation again, and a non-empty message text keeps the form open.
			if (DialogResult == DialogResult.OK)
			{
				string komunikaty = prezentacjaKontrolki.SetErrorMessages();
				if (!string.IsNullOrEmpty(komunikaty))
				{
					e.Cancel = true;
					return;
				}
			}

			base.OnClosing(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			m_PierwszeShowZakonczone = true;

			// Runs after the flag is set so the fit can take place; while the form is still in the
			// Normal state this sets the height on the first load.
			RecalculateSizes();

			if (wydruk.Rodzaj == RodzajWydruku.FunkcjaDodatkowa)
			{
				uxStatusMessageProvider.SetStatusMessage(this, Wydruki_Resources.Ustalenie_wartości_parametrów_funkcji_dodatkowej);
				Text = Wydruki_Resources.Ustalenie_wartości_parametrów_funkcji_dodatkowej;
			}
		}

		/// <summary>
		/// Fits the client height to the panel plus 65, keeping the width: a panel 300 high gives a
		/// client area 365 high. If the form is not in the Normal state, nothing is fitted and a
		/// later SizeChanged tries again.
		/// </summary>
		private void RecalculateSizes()
		{
            if (!m_PierwszeShowZakonczone) return;

            if (!isDynamicHeight)
            {
                if (WindowState == FormWindowState.Normal)
                {
                    isDynamicHeight = true;

                    ClientSize = new Size(ClientSize.Width, prezentacjaKontrolki.RozmiarPanelu.Height + 65);
                }
            }
		}

        private void ButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        private void AcceptButtonClick(object sender, EventArgs e)
		{
			// A null or empty message text means every parameter passed validation; otherwise the
			// texts are shown as an error and the dialog stays open.
			string komunikaty = prezentacjaKontrolki.SetErrorMessages();
			if (!string.IsNullOrEmpty(komunikaty))
			{
				ViewManager.ShowMessage(MessageType.Error, komunikaty);
			}
			else
			{
                // Each parameter stores its own value, given the section "Wydruki", the printout's
                // Standardowy flag, false and the printout's ID.
                foreach (var slownikParametr in systemowySlownikParametrow)
                    slownikParametr.Value.SaveValueInRegistry("Wydruki",
					                                          wydruk.Standardowy, false,
					                                          wydruk.ID);
                Close();
			}
		}

		/// <summary>
		/// Lets a form that was not in the Normal state at load get its one-time height fit once it
		/// returns to Normal.
		/// </summary>
		private void ParametryDynamiczneWydrukow_SizeChanged(object sender, EventArgs e)
        {
			RecalculateSizes();
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ParametryDynamiczneWydrukow));
			uxImageListFromGlobalResource1 = new OpImageListFromGlobalResource(components);
			uxCancel = new OpButton();
			layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			uxAccept = new OpButton();
			((System.ComponentModel.ISupportInitialize)(uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(uxImageListFromGlobalResource1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
			SuspendLayout();
			// 
			// uxStatusMessageProvider
			// 
			uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
			uxStatusMessageProvider.SetStatusMessage(uxCancel, resources.GetString("uxCancel.StatusMessage"));
			uxStatusMessageProvider.SetStatusMessage(uxAccept, resources.GetString("uxAccept.StatusMessage"));
			// 
			// uxRibbon
			// 
			uxRibbon.ExpandCollapseItem.Id = 0;
			uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
			uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			uxRibbon.SearchEditItem.EditWidth = (int)resources.GetObject("uxRibbon.SearchEditItem.EditWidth");
			uxRibbon.SearchEditItem.Id = -5000;
			uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(uxRibbon, "uxRibbon");
			// 
			// uxImageListFromGlobalResource1
			// 
			resources.ApplyResources(this.uxImageListFromGlobalResource1, "uxImageListFromGlobalResource1");
			// 
			// uxCancel
			// 
			resources.ApplyResources(uxCancel, "uxCancel");
			uxCancel.CausesValidation = false;
			uxCancel.DialogResult = DialogResult.Cancel;
			uxCancel.Image = "Anuluj32";
			uxCancel.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("uxCancel.ImageOptions.Image");
			uxCancel.Name = "uxCancel";
			uxCancel.Click += new System.EventHandler(ButtonClick);
			// 
			// layoutControl1
			// 
			resources.ApplyResources(layoutControl1, "layoutControl1");
			layoutControl1.Name = "layoutControl1";
			layoutControl1.Root = layoutControlGroup1;
			// 
			// layoutControlGroup1
			// 
			resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
			layoutControlGroup1.Name = "layoutControlGroup1";
			layoutControlGroup1.Size = new System.Drawing.Size(409, 118);
			layoutControlGroup1.TextVisible = false;
			// 
			// uxAccept
			// 
			resources.ApplyResources(uxAccept, "uxAccept");
			uxAccept.DialogResult = DialogResult.OK;
			uxAccept.Image = "Wybor32";
			uxAccept.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("uxAccept.ImageOptions.Image");
			uxAccept.Name = "uxAccept";
			uxAccept.Click += new System.EventHandler(AcceptButtonClick);
			// 
			// ParametryDynamiczneWydrukow
			// 
			AcceptButton = uxAccept;
			AllowResizeToDefaultFormSize = false;
			resources.ApplyResources(this, "$this");
			CancelButton = uxCancel;
			Controls.Add(layoutControl1);
			Controls.Add(uxAccept);
			Controls.Add(uxCancel);
			IconOptions.Icon = (System.Drawing.Icon)resources.GetObject("ParametryDynamiczneWydrukow.IconOptions.Icon");
			MinimumSize = Size;
			Name = "ParametryDynamiczneWydrukow";
			SizeChanged += new System.EventHandler(ParametryDynamiczneWydrukow_SizeChanged);
			Controls.SetChildIndex(uxCancel, 0);
			Controls.SetChildIndex(uxRibbon, 0);
			Controls.SetChildIndex(uxAccept, 0);
			Controls.SetChildIndex(layoutControl1, 0);
			((System.ComponentModel.ISupportInitialize)(uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(uxImageListFromGlobalResource1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#region IParametryDynamiczneWydrukowView Members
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
			Close();
		} 
		#endregion
	}
}
