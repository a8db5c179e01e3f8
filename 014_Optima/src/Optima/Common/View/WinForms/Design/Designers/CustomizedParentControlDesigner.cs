using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using DevExpress.XtraEditors.Controls;
using FilteredProperties;
using Optima.Common.View.WinForms.Common;

namespace Optima.Common.View.WinForms.Design.Designers
{
    /// <summary>
    /// Customized <see cref="System.Windows.Forms.Design.ParentControlDesigner"/>,
    /// that supports properties conditionally serialized at design time.
    /// </summary>
    public class CustomizedParentControlDesigner
        : ParentControlDesigner, IControlDesigner
    {
        /// <summary>
        /// indicates if there should be a border drawn around the designed control.
        /// </summary>
        protected bool drawAdornmentBorder = false;

        /// <summary>
        /// The designed control (for faster access)
        /// </summary>
        private Control uiControl;

        /// <summary>
        /// Unified storage for condition serialization requirements.
        /// </summary>
        private readonly IDictionary<string,
            KeyValuePair<bool, Func<object, bool>>>
            conditionalSerializations;

        /// <summary>
        /// Initializes the designer with the specified component.
        /// </summary>
        /// <param name="component"></param>
        /// <exception cref="T:System.InvalidCastException">component is not a
        /// <see cref="T:System.Windows.Forms.Control"/>.
        /// </exception>
        public override void Initialize(IComponent component)
        {
            // Base initialization comes first because EnableStatusMessages below reads the
            // designer's Control and Component.
            base.Initialize(component);

            // The direct cast throws InvalidCastException for a non-control component;
            // OnPaintAdornments uses this field for the border size.
            uiControl = (Control)component;

            // enable design-time support for statusprovider messages
            this.EnableStatusMessages();
        }

        /// <summary>
        /// Adjusts the specified button.
        /// </summary>
        /// <param name="buttonEdit">The button edit.</param>
        protected virtual void AdjustButton(DevExpress.XtraEditors.ButtonEdit buttonEdit)
        {
            // sprawdz czy istnieje przynajmniej jeden guzik w edytorze buttonEdit
            if (buttonEdit.Properties.Buttons.Count == 0)
            {
                // jezeli nie ma guzikow dodaj jeden guzik domyslny
                buttonEdit.Properties.CreateDefaultButton();
            }
        }

        /// <summary>
        /// Adds the default snap lines.
        /// </summary>
        /// <param name="snaplines"></param>
        /// <param name="control"></param>
        protected virtual void AddDefaultSnapLines(IList snaplines, Control control)
        {
            // Four lines with priority Always mark the control's outer bounds in parent
            // coordinates; Right and Bottom are used as returned, without the minus one used in
            // the grid search designer.
            snaplines.Add(new SnapLine(SnapLineType.Left, control.Left, SnapLinePriority.Always));
            snaplines.Add(new SnapLine(SnapLineType.Right, control.Right, SnapLinePriority.Always));
            snaplines.Add(new SnapLine(SnapLineType.Top, control.Top, SnapLinePriority.Always));
            snaplines.Add(new SnapLine(SnapLineType.Bottom, control.Bottom, SnapLinePriority.Always));
        }

        /// <summary>
        /// Shortcut to paint design-mode image into control
        /// (drawing border-dashed rectangle around it
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            // designer base
            base.OnPaintAdornments(pe);

            // This is false by default; derived designers switch it on in their Initialize.
            if (drawAdornmentBorder)
            {
                // The border is sized from the whole control, so it outlines the full designed
                // area.
                pe.Graphics.DrawAdormentsBorder(uiControl.Size);
            }
        }

        /// <summary>
        /// The explicit implementation hands the protected ComponentDesigner.GetService to the
        /// extension methods, and it returns null when a service is not available.
        /// </summary>
        object IControlDesigner.GetService(System.Type serviceType)
        {
            return base.GetService(serviceType);
        }

        /// <summary>
        /// Initializes the conditional serialization.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="considerBaseCondition">if set to <c>true</c> [consider base condition].</param>
        /// <param name="condition">The condition.</param>
        protected void InitConditionalSerialization(
            string propertyName,
            bool considerBaseCondition,
            Func<object, bool> condition)
        {
            // Registrations are keyed by property name, so a later call for the same property
            // replaces the earlier condition and flag.
            this.conditionalSerializations[propertyName] =
                new KeyValuePair<bool, Func<object, bool>>(
                    considerBaseCondition,
                    condition);
        }

        /// <summary>
        /// Allows a designer to filter the set of properties
        /// it will expose through a TypeDescriptor.
        /// </summary>
        /// <param name="properties"></param>
        protected override void PostFilterProperties(
            IDictionary properties)
        {
            // go through all specified conditional serializations
            // to additionally ... enforce NOT serializing properties
            // upon conditions:
            foreach (var conditionalSerialization in conditionalSerializations)
            {
                // A property that is not in the dictionary gives null here and is skipped, so a
                // registration for an unknown name has no effect.
                var propertyDescriptor =
                    properties[conditionalSerialization.Key]
                    as PropertyDescriptor;

                // whether the base serialization decision is considered
                var shouldConsiderBaseDecision =
                    conditionalSerialization.Value.Key;

                // the configured serialization condition
                Func<object, bool> conditionFunc =
                    conditionalSerialization.Value.Value;

                // Descriptors that are already wrapped are left as they are, so filtering the
                // properties more than once does not nest wrappers.
                if ((propertyDescriptor != null)
                    && (!(propertyDescriptor
                        is FilteredPropertyDescriptor)))
                {
                    // wrap the property with the configured condition
                    properties[conditionalSerialization.Key] =
                        new FilteredPropertyDescriptor(
                            propertyDescriptor,
                            shouldConsiderBaseDecision,
                            conditionFunc);
                }
            }

            // The base filter runs after the wrapping, so it sees the wrapped descriptors.
            base.PostFilterProperties(properties);
        }

        /// <summary>
        /// Initializes a new instance of
        /// the <see cref="CustomizedParentControlDesigner"/> class.
        /// </summary>
        public CustomizedParentControlDesigner()
        {
            // The dictionary is created here so that derived designers can call
            // InitConditionalSerialization from their constructor or from Initialize.
            drawAdornmentBorder = false;

            // the conditional serializations dictionary
            this.conditionalSerializations =
                new Dictionary<string, KeyValuePair<bool, Func<
                object, bool>>>();
        }
    }
}
