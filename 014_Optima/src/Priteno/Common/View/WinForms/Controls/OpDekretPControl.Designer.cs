using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using Application=System.Windows.Forms.Application;

using OpForm = Optima.Common.View.WinForms.OpForm;
using IContextable = Optima.Common.View.WinForms.IContextable;
using OpInnerButton = Optima.Common.View.WinForms.Controls.Inner.OpInnerButton;
using OpInnerFlowLayoutPanel = Optima.Common.View.WinForms.Controls.Inner.OpInnerFlowLayoutPanel;
using OpInnerLabel = Optima.Common.View.WinForms.Controls.Inner.OpInnerLabel;
using OpInnerTextBox = Optima.Common.View.WinForms.Controls.Inner.OpInnerTextBox;
using OpUserControl = Optima.Common.View.WinForms.OpUserControl;
using ViewContext = Optima.Common.View.WinForms.ViewContext;
namespace Priteno.Common.View.WinForms.Controls
{
    // The view interface, its presenter, the accountancy kinds and IInitializer stand in 013 (Optima.Common.View.*).
    using Common = Optima.Common.View.Common;
    using Enums = Optima.Common.View.Enums;
    using Presenters = Optima.Common.View.Presenters;

	[ToolboxItem(true)]
	[Designer(typeof(Optima.Common.View.WinForms.Design.Designers.OpDekretPControlDesigner))]
	public class OpDekretPControl : OpUserControl, Common.IDekretPView, IView, IDisposable, ISessionView
	{
        private ViewId _previewViewId;
        private Common.DekretPControlPresenter _presenter;
        private CDNBase.IAdoSession _session;
        private ViewContext _context;
        private bool _dekretReadOnly;
        private int _dekretId;
        private int _kprId;
        private int _rycId;
        private CDNKH.IDekret _dekret;
        private CDNKPRR.IZapisKPR _zapisKpr;
        private CDNKPRR.IRyczalt _ryczalt;
        private Enums.AccountancyType _accountancyType;
        private bool _loaded;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        public OpDekretPControl()
        {
            _previewViewId = ViewId.KPR;
            _presenter = null;
            _session = null;
            _context = null;
            _dekretReadOnly = false;
            _dekretId = 0;
            _kprId = 0;
            _rycId = 0;
            _dekret = null;
            _zapisKpr = null;
            _ryczalt = null;
            _accountancyType = Enums.AccountancyType.KPiR;
            _loaded = false;
            components = null;
            InitializeComponent();

            _presenter = new Common.DekretPControlPresenter(this);
            RecordLabel.DefaultText = Optima.Common.View.WinForms.ViewResources.CommonViewResources.DektetPRecordLabel;
            DateLabel.DefaultText = Optima.Common.View.WinForms.ViewResources.CommonViewResources.DekretPDateLabel;
        }

        [DefaultValue(false)]
        [Browsable(true)]
        public bool DekretReadOnly
        {
            get
            {
                return this._dekretReadOnly;
            }
            set
            {
                _dekretReadOnly = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public int DekretId
        {
            get
			{
			    return _dekretId;
			}
            set
            {
                _dekretId = value;
                if (_accountancyType == Enums.AccountancyType.Kontowa) _presenter.OnDekretIdChanged();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public int KprId
        {
            get
			{
			    return _kprId;
			}
            set
            {
                _kprId = value;
                if (_accountancyType == Enums.AccountancyType.KPiR) _presenter.OnKprIdChanged();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public int RycId
        {
            get
			{
			    return _rycId;
			}
            set
            {
                _rycId = value;
                if (_accountancyType == Enums.AccountancyType.Ryczaltowa) _presenter.OnRycIdChanged();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Dekret
        {
            get
            {
                return this._dekret;
            }
            set
            {
                _dekret = value as CDNKH.IDekret;
                if (_dekret != null)
                {
                    _dekretId = _dekret.ID;
                    string str = _dekret.NrKsiegi.ToString();
                    if (_dekret.Bufor > 0) str += "(B)";
                    NumerEdit.EditValue = str;
                    DateEdit.EditValue = _dekret.DataDok;
                    if (!Visible)
                    {
                        Visible = true;
                    }
                }
                else if (_loaded)
                {
                    Visible = false;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ZapisKPR
        {
            get
            {
                return this._zapisKpr;
            }
            set
            {
                _zapisKpr = value as CDNKPRR.IZapisKPR;
                if (_zapisKpr != null)
                {
                    _kprId = _zapisKpr.ID;
                    NumerEdit.EditValue = _zapisKpr.Dokument;
                    DateEdit.EditValue = _zapisKpr.DataOpe;
                    if (!Visible)
                    {
                        Visible = true;
                    }
                }
                else if (_loaded)
                {
                    Visible = false;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Ryczalt
        {
            get
            {
                return this._ryczalt;
            }
            set
            {
                _ryczalt = value as CDNKPRR.IRyczalt;
                if (_ryczalt != null)
                {
                    _rycId = _ryczalt.ID;
                    NumerEdit.EditValue = _ryczalt.Dokument;
                    DateEdit.EditValue = _ryczalt.DataWpi;
                    if (!Visible)
                    {
                        Visible = true;
                    }
                }
                else if (_loaded)
                {
                    Visible = false;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Enums.AccountancyType TypKsiegowosci
        {
            get
            {
                return _accountancyType;
            }
            set
            {
                _accountancyType = value;
                bool visible = false;
                switch (_accountancyType)
                {
                    case Enums.AccountancyType.Kontowa:
                        _previewViewId = ViewId.Dekret;
                        visible = _dekretId != 0;
                        break;
                    case Enums.AccountancyType.KPiR:
                        _previewViewId = ViewId.KPR;
                        visible = _kprId != 0;
                        break;
                    case Enums.AccountancyType.Ryczaltowa:
                        _previewViewId = ViewId.Ryczalt;
                        visible = _rycId != 0;
                        break;
                }
                Visible = visible;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CDNBase.IAdoSession Session
        {
            get
            {
                return _session;
            }
            set
            {
                _session = value;
            }
        }

        public override void Init(Presenters.IInitializer initializer)
        {
            initializer.Init((ISessionView)this);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerLabel RecordLabel
        {
            get
            {
                return uxZapisLabel;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public OpInnerLabel DateLabel
        {
            get
            {
                return uxDataLabel;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public OpInnerButton PreviewButton
        {
            get
            {
                return uxDekretPButton;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public OpInnerTextBox NumerEdit
        {
            get
            {
                return uxDekretPNrKs;
            }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerTextBox DateEdit
        {
            get
            {
                return uxDekretPData;
            }
        }

        public override ContainerControl ContainerControl
        {
            get
            {
                return base.ContainerControl;
            }
            set
            {
                base.ContainerControl = value;
                if (value is IContextable)
                {
                    _context = (value as IContextable).Context;
                }
            }
        }

        [DefaultValue(true)]
        public override bool AutoSize
        {
            get
            {
                 return base.AutoSize;
            }
            set
            {
                base.AutoSize = value;
            }
        }
        // IView implementation
        event EventHandler IView.Load
        {
            add
            {
                Load += value;
            }
            remove
            {
                Load -= value;
            }
        }

        bool IView.Visible
        {
            get
            {
                return base.Visible;
            }
        }

        private void OpenEditView_Event(object sender, EventArgs e)
        {
            IView view = _context.ViewManager.CreateView(_previewViewId);
            IEditCollectionItemView editView = view as IEditCollectionItemView;
            switch (_accountancyType)
            {
                case Enums.AccountancyType.Kontowa:
                    _presenter.OnDekretPreview(editView);
                    break;
                case Enums.AccountancyType.KPiR:
                    _presenter.OnKPIRPreview(editView);
                    break;
                case Enums.AccountancyType.Ryczaltowa:
                    _presenter.OnRycPreview(editView);
                    break;
            }
            ((IEditView)editView).EditMode = EditMode.Preview;
            if (_dekretReadOnly) ((IComplexView)editView).DisableEditing();
            _context.ViewManager.ShowModal(FindForm() as OpForm, (OpForm)editView);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignModeCheck.DesignMode)
            {
                _loaded = true;
                uxDekretPButton.Click += new System.EventHandler(OpenEditView_Event);
            }
        }

        protected override bool LazyScale
        {
            get
            {
                return true;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpDekretPControl));
            this.uxFlowLayoutPanel = new OpInnerFlowLayoutPanel();
            this.uxZapisLabel = new OpInnerLabel();
            this.uxDekretPNrKs = new OpInnerTextBox();
            this.uxDataLabel = new OpInnerLabel();
            this.uxDekretPData = new OpInnerTextBox();
            this.uxDekretPButton = new OpInnerButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            this.uxFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDekretPNrKs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDekretPData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDekretPNrKs, resources.GetString("uxDekretPNrKs.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDekretPData, resources.GetString("uxDekretPData.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDekretPButton, resources.GetString("uxDekretPButton.StatusMessage"));
            // 
            // uxFlowLayoutPanel
            // 
            resources.ApplyResources(this.uxFlowLayoutPanel, "uxFlowLayoutPanel");
            this.uxFlowLayoutPanel.Controls.Add(this.uxZapisLabel);
            this.uxFlowLayoutPanel.Controls.Add(this.uxDekretPNrKs);
            this.uxFlowLayoutPanel.Controls.Add(this.uxDataLabel);
            this.uxFlowLayoutPanel.Controls.Add(this.uxDekretPData);
            this.uxFlowLayoutPanel.Controls.Add(this.uxDekretPButton);
            this.uxFlowLayoutPanel.Name = "uxFlowLayoutPanel";
            // 
            // uxZapisLabel
            // 
            resources.ApplyResources(this.uxZapisLabel, "uxZapisLabel");
            this.uxZapisLabel.Name = "uxZapisLabel";
            // 
            // uxDekretPNrKs
            // 
            resources.ApplyResources(this.uxDekretPNrKs, "uxDekretPNrKs");
            this.uxDekretPNrKs.Name = "uxDekretPNrKs";
            this.uxDekretPNrKs.Properties.ReadOnly = true;
            // 
            // uxDataLabel
            // 
            resources.ApplyResources(this.uxDataLabel, "uxDataLabel");
            this.uxDataLabel.Name = "uxDataLabel";
            // 
            // uxDekretPData
            // 
            resources.ApplyResources(this.uxDekretPData, "uxDekretPData");
            this.uxDekretPData.Name = "uxDekretPData";
            this.uxDekretPData.Properties.Mask.EditMask = resources.GetString("uxDekretPData.Properties.Mask.EditMask");
            this.uxDekretPData.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("uxDekretPData.Properties.Mask.MaskType")));
            this.uxDekretPData.Properties.ReadOnly = true;
            // 
            // uxDekretPButton
            // 
            resources.ApplyResources(this.uxDekretPButton, "uxDekretPButton");
            this.uxDekretPButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDekretPButton.ImageOptions.Image")));
            this.uxDekretPButton.IsAlwaysEnabled = true;
            this.uxDekretPButton.Name = "uxDekretPButton";
            // 
            // OpDekretPControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxFlowLayoutPanel);
            this.Name = "OpDekretPControl";
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            this.uxFlowLayoutPanel.ResumeLayout(false);
            this.uxFlowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDekretPNrKs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDekretPData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private OpInnerFlowLayoutPanel uxFlowLayoutPanel;
        private OpInnerLabel uxZapisLabel;
        private OpInnerTextBox uxDekretPNrKs;
        private OpInnerLabel uxDataLabel;
        private OpInnerTextBox uxDekretPData;
        private OpInnerButton uxDekretPButton;
	}
}
