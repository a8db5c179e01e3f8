/*
 * Shows a Crystal Reports ReportDocument in an embedded CrystalReportViewer on a maximized form.
 * The report arrives as an object, is cast in the constructor and assigned to the viewer on load.
 * Dispose tears it down together with its database tables and with internal viewer parts reached
 * by reflection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using Optima.Common.Logic;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Docking;
using CrystalDecisions.Windows.Forms;
using System.Reflection;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Wydruki
{
	[ViewAttribute(ViewId.PrzegladarkaCrystalReportsNETView)]
	[ProcedureAttribute(ProcedureId.PrzegladarkaCrystalReports)]
	public class PrzegladarkaCrystalReportsNETView : OpForm
	{
		#region Fields

		private ReportDocument m_ReportDocument;		

		/// <summary>
		/// Appended to the window title in OnLoad; empty by default, in which case the title ends
		/// with ": ".
		/// </summary>
		private string m_Nazwa;

		private System.ComponentModel.IContainer components;

		private CrystalDecisions.Windows.Forms.CrystalReportViewer uxCrystalReportViewer;

		#endregion

		#region Constructors

		public PrzegladarkaCrystalReportsNETView()
		{
			m_ReportDocument = null;
			m_Nazwa = String.Empty;
			components = null;
			InitializeComponent();
		}

		/// <summary>
		/// The argument must be a ReportDocument; the cast throws InvalidCastException otherwise.
		/// </summary>
		public PrzegladarkaCrystalReportsNETView(object report)
		{
			m_ReportDocument = null;
			m_Nazwa = String.Empty;
			components = null;
			InitializeComponent();
			m_ReportDocument = (ReportDocument) report;
		}

		///<param name="context"></param>
		///<param name="report"></param>
		public PrzegladarkaCrystalReportsNETView(ViewContext context, object report) : base(context)
		{
			m_ReportDocument = null;
			m_Nazwa = String.Empty;
			components = null;
			InitializeComponent();
			m_ReportDocument = (ReportDocument) report;
		}

		#endregion

		#region Methods

		/// <summary>
		/// The title is built only here, so Nazwa has to be set before the form loads for it to
		/// appear.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			uxCrystalReportViewer.ReportSource = m_ReportDocument;
			Text +=": " + Nazwa;
			WindowState = FormWindowState.Maximized;
		}

		#endregion

		#region Properties

		public string Nazwa
		{ 
			get
			{
				return m_Nazwa;
			}
			set
			{
				m_Nazwa = value;
			}
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}

			// Database tables are disposed first, then the viewer is detached from the report
			// before its internal parts and the report itself are released.
			if (disposing)
			{
				if (m_ReportDocument.Database != null)
				{
					foreach (Table table in m_ReportDocument.Database.Tables)
					{
						table.DisposeIfNotNull();
					}
				}

				uxCrystalReportViewer.ReportSource = null;

				// The viewer's private pageView field, and inside it the zoomButton field, are
				// looked up by name; when a lookup gives no object of the expected type, that part
				// is skipped.
				var pageView = ReflectionHelper.GetField(typeof(CrystalReportViewer), uxCrystalReportViewer, "pageView") as PageView;
				if (pageView != null)
				{
					var zoomButton = ReflectionHelper.GetField(typeof(PageView), pageView, "zoomButton") as ToolStripDropDownButton;
					if (zoomButton != null)
					{
						zoomButton.DropDown.DisposeIfNotNull();
						ReflectionHelper.InvokeMethod(zoomButton, "Dispose");
					}
					ReflectionHelper.InvokeMethod(pageView, "Dispose");
				}

				
				// Only after the internal parts are disposed is the view closed and the report's
				// database, the report and the viewer released, in that order.
				uxCrystalReportViewer.CloseView(null);

				if (m_ReportDocument.Database != null) m_ReportDocument.Database.Dispose();
				m_ReportDocument.Close();
				m_ReportDocument.Dispose();
				uxCrystalReportViewer.Dispose();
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
			var resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(PrzegladarkaCrystalReportsNETView));
			uxCrystalReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			((System.ComponentModel.ISupportInitialize)(uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(uxRibbon)).BeginInit();
			SuspendLayout();
			// 
			// uxRibbon
			// 
			uxRibbon.ExpandCollapseItem.Id = 0;
			resources.ApplyResources(uxRibbon, "uxRibbon");
			// 
			// uxCrystalReportViewer
			// 
			uxCrystalReportViewer.ActiveViewIndex = -1;
			uxCrystalReportViewer.BorderStyle = BorderStyle.FixedSingle;
			resources.ApplyResources(uxCrystalReportViewer, "uxCrystalReportViewer");
			uxCrystalReportViewer.Name = "uxCrystalReportViewer";
			uxCrystalReportViewer.SelectionFormula = "";
			uxCrystalReportViewer.ViewTimeSelectionFormula = "";
			// 
			// PrzegladarkaCrystalReportsNETView
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(uxCrystalReportViewer);
			Name = "PrzegladarkaCrystalReportsNETView";
			Controls.SetChildIndex(uxCrystalReportViewer, 0);
			Controls.SetChildIndex(uxRibbon, 0);
			((System.ComponentModel.ISupportInitialize)(uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(uxRibbon)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
