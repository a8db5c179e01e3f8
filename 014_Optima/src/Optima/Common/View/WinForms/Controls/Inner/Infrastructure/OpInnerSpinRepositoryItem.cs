/*
 * Settings class for the inner spin editor, added to the DevExpress editor registry under
 * "OpInnerSpin" with the shared spin view info and a button-edit painter. MaxValue and MinValue
 * are re-declared to carry designer attributes. Whether each one is serialized is decided by
 * comparing it with a default held in this object, not with a fixed constant. Both defaults start
 * at zero and can be changed only by code in this assembly, which shifts the value the designer
 * treats as unchanged.
 */
namespace Optima.Common.View.WinForms.Controls.Inner.Infrastructure
{
    using System.ComponentModel;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Registrator;
    using Optima.Common.View.WinForms.Controls.Infrastructure;

    [UserRepositoryItem("Register")]
    public sealed class OpInnerSpinRepositoryItem : OpSpinRepositoryItem
    {
        /// <summary>
        /// Baseline for MaxValue serialization, read and written through DefaultMaxValue2.
        /// </summary>
        private decimal defaultMaxValue;

        /// <summary>
        /// Baseline for MinValue serialization, read and written through DefaultMinValue.
        /// </summary>
        private decimal defaultMinValue;

        static OpInnerSpinRepositoryItem()
        {
            Register();
        }

        /// <summary>
        /// With both baselines at zero, a limit of 0 is not serialized, while a limit of 100 is.
        /// </summary>
        public OpInnerSpinRepositoryItem()
        {
            this.defaultMaxValue = 0M;
            this.defaultMinValue = 0M;
        }

        /// <summary>
        /// Metoda wykonywana przez system podczas zarejestrowania
        /// </summary>
        public static new void Register()
        {
            // The name given here must equal EditorTypeName; the static constructor calls this
            // once when the type is first used.
            DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Editors.Add(new DevExpress.XtraEditors.Registrator.EditorClassInfo(
                "OpInnerSpin",
                typeof(OpInnerSpin),
                typeof(OpInnerSpinRepositoryItem),
                typeof(OpBaseSpinEditViewInfo),
                new OpButtonEditPainter(),
                false,
                EditImageIndexes.SpinEdit,
                typeof(DevExpress.Accessibility.BaseSpinEditAccessible)));
        }

        public override string EditorTypeName
        {
            get
            {
                return "OpInnerSpin";
            }
        }

        /// <summary>
        /// RefreshProperties.All makes the property grid re-read every property after a change, so
        /// values shown alongside the limit are updated; get and set use the base property.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("Behavior")]
        [Description("Gets or sets the editor's maximum value.")]
        public new decimal MaxValue
        {
            get
            {
                return base.MaxValue;
            }
            
            set
            {
                base.MaxValue = value;
            }
        }

        /// <summary>
        /// Hides rather than overrides the base property, so these attributes apply only when the
        /// item is used as this type; storage stays in the base.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("Behavior")]
        [Description("Gets or sets the editor's minimum value.")]
        public new decimal MinValue
        {
            get
            {
                return base.MinValue;
            }
            
            set
            {
                base.MinValue = value;
            }
        }

        /// <summary>
        /// The designer finds this private method by its name; for example, with DefaultMaxValue2
        /// set to 50 and MaxValue at 50, nothing is written, while MaxValue 60 is written.
        /// </summary>
        private bool ShouldSerializeMaxValue()
        {
            return this.MaxValue != this.DefaultMaxValue2;
        }

        /// <summary>
        /// Same rule for the minimum: MinValue equal to DefaultMinValue, zero unless changed, is
        /// left out of designer code.
        /// </summary>
        private bool ShouldSerializeMinValue()
        {
            return this.MinValue != this.DefaultMinValue;
        }

        /// <summary>
        /// Hidden from the property grid and from designer serialization, and internal, so only
        /// code in this assembly can move this baseline.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal decimal DefaultMaxValue2
        {
            get
            {
                return this.defaultMaxValue;
            }
            
            set
            {
                this.defaultMaxValue = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal decimal DefaultMinValue
        {
            get
            {
                return this.defaultMinValue;
            }
            
            set
            {
                this.defaultMinValue = value;
            }
        }
    }
}
