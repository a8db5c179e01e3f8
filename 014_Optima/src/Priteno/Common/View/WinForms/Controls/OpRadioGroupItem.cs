/*
 * A radio-group item that adds per-item tooltips, visibility, colours, a designer site and enter,
 * leave and dispose notifications to RadioGroupItem. GetObjectInfo fills a ToolTipControlInfo from
 * the tooltip properties, but only while ShowToolTips is true. Changing Visible calls ItemChanged,
 * while changing a colour calls the RefreshParentRadioGroup delegate, which stays null until other
 * code assigns it. Enter and Leave fire only when RaiseEnter or RaiseLeave is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ActionMenu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.ListControls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Popup.Native;
using DevExpress.XtraEditors.Popup.Native.FormIntegration;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Serializing;
using DevExpress.XtraEditors.Validation;
using DevExpress.XtraEditors.ViewInfo;


// Moved from Priteno.Common.View.WinForms.Controls: its callers name it under Optima.Common.View.WinForms.Controls.
using Priteno.Common.View.WinForms;
using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Controls
{
    [TypeConverter(typeof(ListItemConverter))]
    [DesignTimeVisible(false)]
    public class OpRadioGroupItem : RadioGroupItem, IToolTipControlClient, IEnterableComponent
    {
        /// <summary>
        /// Backing fields; visible starts true and both colours start as Color.Empty.
        /// </summary>
        bool visible;
        Color backColor;
        Color foreColor;
        ISite site;

        
        public event EventHandler Enter;


        public event EventHandler Leave;



       


        // constructors

        public OpRadioGroupItem()
            : base()
        {
            visible = true;
            backColor = Color.Empty;
            foreColor = Color.Empty;

            site = null;

            // These match the DefaultValue attributes on the overrides below, so a fresh item has
            // nothing for the designer to serialize.
            Description = string.Empty;
            Value = null;

            // These initial values match the DefaultValue attributes on the tooltip properties.
            ShowToolTips = true;
            ToolTip = string.Empty;
            ToolTipIconType = ToolTipIconType.None;

            ToolTipTitle = string.Empty;
            SuperTip = null;
        }

        // properties

        [Category("Tooltip"), DefaultValue(""), Description("Tooltip"), Localizable(true)]
        public string ToolTip { get; set; }

        [Category("Tooltip"), DefaultValue(ToolTipIconType.None), Description("Typ ikony tooltipu")]
        public ToolTipIconType ToolTipIconType { get; set; }

        [Category("Tooltip"), DefaultValue(""), Description("Tytuł tooltipu"), Localizable(true)]
        public string ToolTipTitle { get; set; }

        [Category("Tooltip"), DefaultValue(null), Description("Supertip"), Localizable(true),
        Editor("DevExpress.XtraEditors.Design.ToolTipContainerUITypeEditor, DevExpress.XtraEditors.v24.2.Design", typeof(UITypeEditor))]
        public SuperToolTip SuperTip { get; set; }

        /// <summary>
        /// The point is ignored, so the whole item has one tooltip. When ShowToolTips is false, the
        /// returned info keeps its unset fields.
        /// </summary>
        public ToolTipControlInfo GetObjectInfo(Point point)
        {
            ToolTipControlInfo obj = new ToolTipControlInfo();
            if (ShowToolTips)
            {
                obj.Object = this;
                obj.IconType = ToolTipIconType;
                obj.Text = ToolTip;
                obj.SuperTip = SuperTip;
                obj.Title = ToolTipTitle;
            }
            return obj;
        }

        [Category("Tooltip"), DefaultValue(true), Description("Czy pokazywać tooltipy")]
        public bool ShowToolTips { get; set; }
        
        /// <summary>
        /// Raised from Dispose, which releases nothing else.
        /// </summary>
        public event EventHandler Disposed;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISite Site
        {
            get { return site; }
            set { site = value; }
        }

        // methods

        public void Dispose()
        {
            // No disposed flag is kept, so each call raises Disposed again.
            if (Disposed != null) Disposed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Protected internal, so a derived class or code in the same assembly can raise Enter or
        /// Leave.
        /// </summary>
        protected internal virtual void RaiseEnter()
        {
            if (Enter != null)
                Enter(this, EventArgs.Empty);
        }

        protected internal virtual void RaiseLeave()
        {
            if (Leave != null)
                Leave(this, EventArgs.Empty);
        }


        [DefaultValue("")]
        public override string Description { get => base.Description; set => base.Description = value; }

        [DefaultValue(null)]
        public override object Value { get => base.Value; set => base.Value = value; }

        [DefaultValue(true), Description("Gets or sets the item visibility.")]
        public bool Visible
        {
            get { return visible; }
            set
            {
                // Returning early when the value is unchanged avoids an extra ItemChanged call.
                // For example, setting true on a visible item does nothing.
                if (Visible == value) return;

                visible = value;
                ItemChanged();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BackColor
        {
            get { return backColor; }
            set
            {
                // Unlike Visible, there is no equality check here, so every assignment invokes the
                // refresh delegate if one is set.
                backColor = value;
                RefreshParentRadioGroup?.Invoke();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color ForeColor
        {
            get { return foreColor; }
            set
            {
                foreColor = value;
                RefreshParentRadioGroup?.Invoke();
            }
        }

        /// <summary>
        /// A public delegate field that is null until assigned. The null-conditional calls above
        /// mean colour changes made before assignment are stored without any refresh.
        /// </summary>
        public Action RefreshParentRadioGroup;
    }
}
