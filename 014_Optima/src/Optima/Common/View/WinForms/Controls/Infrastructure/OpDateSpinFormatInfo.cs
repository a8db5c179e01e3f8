/*
 * Date format settings for a spin editor whose default is a DateTime format with the "Y" format
 * string. Reset, both ShouldSerialize methods and both reset methods use that same default, so the
 * designer writes only values that differ from it. A shared instance made in the static
 * constructor is the reference that IsEmpty compares against.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    using System.Diagnostics;
    using System.Windows.Forms;
    using DevExpress.Utils;

    public class OpDateSpinFormatInfo : FormatInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly OpDateSpinFormatInfo empty;

        public static OpDateSpinFormatInfo Empty
        {
            get => OpDateSpinFormatInfo.empty;
        }

        public override void Reset()
        {
            base.Reset();
            base.FormatType = FormatType.DateTime;
            base.FormatString = "Y";
        }

        /// <summary>
        /// Compares this instance with the shared Empty instance rather than checking for blank
        /// fields.
        /// </summary>
        public override bool IsEmpty
        {
            get => IsEquals(OpDateSpinFormatInfo.Empty);
        }

        protected override bool ShouldSerializeFormatString()
        {
            // The designer writes the string only when it differs from "Y".
            return FormatString != "Y";
        }

        protected override void ResetFormatString()
        {
            FormatString = "Y";
        }

        protected override bool ShouldSerializeFormatType()
        {
            return FormatType != FormatType.DateTime;
        }

        /// <summary>
        /// Resetting the type also puts the string back to "Y", so the pair returns to its default
        /// together.
        /// </summary>
        protected override void ResetFormatType()
        {
            FormatType = FormatType.DateTime;
            ResetFormatString();
        }
        /// <summary>
        /// The static constructor runs before Empty is first read, so the getter never returns
        /// null.
        /// </summary>
        static OpDateSpinFormatInfo()
        {
            OpDateSpinFormatInfo.empty = new OpDateSpinFormatInfo();
        }
    }
}
