/*
 * Gives controls a UserCustomizationMode design-time property of type InheritanceMode, kept in one
 * dictionary that Modes exposes to other code. Reading a control's mode also records Inherit for
 * it when no value was set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Settings.Common;

namespace Optima.Common.View.WinForms.Components
{
    [ProvideProperty("UserCustomizationMode", typeof(Control))]
    public class OpUserCustomizationModeProvider : Component, IExtenderProvider
    {
        /// <summary>
        /// Per-control modes; created in the constructor and cleared on dispose.
        /// </summary>
        private Dictionary<Control, InheritanceMode> _extender;

        public bool CanExtend(object extendee)
        {
            // OpForm is excluded even though it is a Control, as are controls marked
            // IInsensitiveToExtenderProvider.
            return extendee is Control && !(extendee is OpForm) && !(extendee is IInsensitiveToExtenderProvider);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _extender.Clear();
            }
        }

        [Description("Czy dodatkowe ustawinie dla kontrolek mają być: dziedziczone z przodka, włączone, wyłączone")]
        [Category("Settings")]
        [DefaultValue(InheritanceMode.Inherit)]
        [DisplayName("UserCustomizationMode")]
        public InheritanceMode GetUserCustomizationMode(Control control)
        {
            InheritanceMode mode;

            // Reading has a side effect: an unknown control is stored with Inherit, so Modes then
            // lists every control that was queried, not only those explicitly set.
            if (_extender.TryGetValue(control, out mode))
            {
                return mode;
            }
            else
            {
                _extender[control] = InheritanceMode.Inherit;
                return InheritanceMode.Inherit;
            }
        }

        [DefaultValue(InheritanceMode.Inherit)]
        [Category("Settings")]
        public void SetUserCustomizationMode(Control control, InheritanceMode mode)
        {
            // Overwrites any earlier value for the control.
            _extender[control] = mode;
        }

        /// <summary>
        /// Hidden from the property grid and from code serialization; returns the live dictionary,
        /// so callers see later changes and can modify it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<Control, InheritanceMode> Modes
        {
            get
            {
                return _extender;
            }
        }

        public OpUserCustomizationModeProvider()
        {
            _extender = new Dictionary<Control, InheritanceMode>();
        }
    }
}
