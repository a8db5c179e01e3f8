/*
 * Date-time mask settings for time editors that default the edit mask to the standard "T"
 * long-time format and mark it as the designer default.
 */
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors.Mask;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpTimeEditMaskProperties : OpDateTimeMaskProperties
    {
        public OpTimeEditMaskProperties()
        {
            this.EditMask = "T";
        }

        /// <summary>
        /// Copies from the given properties instead of setting the "T" default.
        /// </summary>
        public OpTimeEditMaskProperties(MaskProperties properties)
            : base(properties)
        {
        }

        [
        DefaultValue("T"), Localizable(true), Category("Mask"),
        RefreshProperties(RefreshProperties.All),
        ]
        public override string EditMask
        {
            get
            {
                return base.EditMask;
            }
            set
            {
                base.EditMask = value;
            }
        }
    }
}
