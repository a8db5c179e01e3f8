/*
 * Design-time designer for OpBaseUserControl. Initialize stores the designer host, routes the
 * control's Load event to the virtual OnLoad and enables status messages, and Dispose removes that
 * hook. Subclasses register per-property serialization conditions with
 * InitConditionalSerialization, and PostFilterProperties then wraps each registered property
 * descriptor in a FilteredPropertyDescriptor. CreateDefaultButtons gives DevExpress button editors
 * a default button, but only when the editor has no buttons and the designed root is a Form or an
 * OpConfigUserControl.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.XtraEditors.Repository;
using FilteredProperties;

using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using IControlDesigner = Optima.Common.View.WinForms.Design.Designers.IControlDesigner;
using OpBaseUserControl = Optima.Common.View.WinForms.OpBaseUserControl;
using OpConfigUserControl = Optima.Common.View.WinForms.OpConfigUserControl;
namespace Priteno.Common.View.WinForms.Design.Designers
{
    public class OpBaseUserControlDesigner : ControlDesigner, IControlDesigner
    {
        #region Constants and fields

        /// <summary>
        /// When true, OnPaintAdornments draws an extra border sized to the control; the constructor
        /// sets it to false, so only subclasses turn it on.
        /// </summary>
        protected bool drawAdornmentBorder;
        private OpBaseUserControl userControl;
        private IDesignerHost designerHost;

        /// <summary>
        /// Maps a property name to a pair of (considerBaseCondition, condition), which
        /// PostFilterProperties passes as-is to the FilteredPropertyDescriptor constructor.
        /// </summary>
        private readonly System.Collections.Generic.IDictionary<string, System.Collections.Generic.KeyValuePair<bool, System.Func<object, bool>>> dictToggleConditionalSerialization;

        #endregion

        #region Methods

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // Read after base.Initialize, which sets the component that GetService resolves
            // services through.
            DesignerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
            // A direct cast, so attaching this designer to any other component type throws
            // InvalidCastException.
            userControl = (OpBaseUserControl)component;
            userControl.Load += OnLoad;
            ControlDesignerExtensions.EnableStatusMessages(this);
        }

        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            base.OnPaintAdornments(pe);
            if (drawAdornmentBorder)
            {
                ControlDesignerExtensions.DrawAdormentsBorder(pe.Graphics, userControl.Size);
            }
        }

        protected IDesignerHost DesignerHost
        {
            get { return designerHost; }
            private set { designerHost = value; }
        }

        protected virtual void OnLoad(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooks the handler added in Initialize so the control stops calling into a
                // disposed designer.
                userControl.Load -= OnLoad;
                designerHost = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Explicit implementation that exposes the protected GetService through the
        /// IControlDesigner interface.
        /// </summary>
        object IControlDesigner.GetService(Type serviceType)
        {
            return GetService(serviceType);
        }

        protected void CreateDefaultButtons(RepositoryItemButtonEdit repository)
        {
            // Existing buttons are never duplicated, and with any other root (for example a plain
            // UserControl) no button is added.
            if (repository.Buttons.Count == 0 && ShouldCreateButtons())
            {
                repository.CreateDefaultButton();
            }
        }

        protected void CreateDefaultButtons(DevExpress.XtraEditors.ButtonEdit edit)
        {
            CreateDefaultButtons(edit.Properties);
        }

        protected bool ShouldCreateButtons()
        {
            // Relies on DesignerHost, so it can only be used after Initialize has run.
            return DesignerHost.RootComponent is Form || DesignerHost.RootComponent is OpConfigUserControl;
        }

        protected void InitConditionalSerialization(string propertyName, bool considerBaseCondition, Func<object, bool> condition)
        {
            // Assigning through the indexer replaces any earlier registration for the same
            // property name.
            dictToggleConditionalSerialization[propertyName] = new System.Collections.Generic.KeyValuePair<bool, Func<object, bool>>(considerBaseCondition, condition);
        }

        protected override void PostFilterProperties(IDictionary properties)
        {
            foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.KeyValuePair<bool, Func<object, bool>>> tuple in dictToggleConditionalSerialization)
            {
                // Names missing from the dictionary give null and are skipped. Descriptors that
                // are already wrapped are left alone, so repeated filtering does not nest
                // wrappers.
                PropertyDescriptor prop = properties[tuple.Key] as PropertyDescriptor;
                if ((prop != null) && !(prop is FilteredPropertyDescriptor))
                {
                    properties[tuple.Key] = new FilteredPropertyDescriptor(prop, tuple.Value.Key, tuple.Value.Value);
                }
            }

            // The base call comes after the wrapping, so base filtering sees the wrapped
            // descriptors.
            base.PostFilterProperties(properties);
        }

        public OpBaseUserControlDesigner()
        {
            drawAdornmentBorder = false;
            // Created in the constructor so a subclass can call InitConditionalSerialization from
            // its own Initialize.
            dictToggleConditionalSerialization = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.KeyValuePair<bool, Func<object, bool>>>();
        }
        #endregion
    }
}
