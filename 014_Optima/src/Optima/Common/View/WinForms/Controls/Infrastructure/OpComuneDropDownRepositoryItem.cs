/*
 * Defines the settings (repository item) class for the commune drop-down editor and adds it to the
 * DevExpress editor registry. The registry entry ties the editor name to the editor control, this
 * class, the shared drop-down view info and a button-edit painter. Registration runs from the
 * static constructor, and can also run through Register, which the UserRepositoryItem attribute
 * names. The name returned by EditorTypeName is the key for that entry.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    using System.ComponentModel;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Registrator;

    /// <summary>
    /// Klasa implementuje klasę repozytorium elementu dla kontrolki combolist wybory miejscowości.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class OpComuneDropDownRepositoryItem : OpDropDownRepositoryItem, IGridColumnRepositoryItem
    {
        /// <summary>
        /// Runs once per type, before the first instance is created or any static member is used,
        /// so the registry entry exists before any commune drop-down settings object is built.
        /// </summary>
        static OpComuneDropDownRepositoryItem()
        {
            Register();
        }

        /// <summary>
        /// Standard lets the user type into the box; the DefaultValue attribute on TextEditStyle
        /// states the same value, so the designer writes nothing while it is unchanged.
        /// </summary>
        public OpComuneDropDownRepositoryItem()
        {
            this.TextEditStyle = TextEditStyles.Standard;
        }

        /// <summary>
        /// Rejestracja RepositoryItem
        /// </summary>
        public new static void Register()
        {
            DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Editors.Add(new DevExpress.XtraEditors.Registrator.EditorClassInfo(
                "OpComuneDropDown",
                typeof(OpComuneDropDown),
                typeof(OpComuneDropDownRepositoryItem),
                typeof(OpDropDownViewInfo),
                new OpButtonEditPainter(),
                true,
                DevExpress.XtraEditors.Registrator.EditImageIndexes.ComboBoxEdit,
                typeof(DevExpress.Accessibility.ComboBoxEditAccessible)));
        }

        /// <summary>
        /// Must equal the name given to the registry in Register, because the editor's classes are
        /// looked up by this name.
        /// </summary>
        public override string EditorTypeName
        {
            get
            {
                return "OpComuneDropDown";
            }
        }

        /// <summary>
        /// Overridden only to carry a DefaultValue that matches the constructor; the getter and
        /// setter pass straight to the base.
        /// </summary>
        [DefaultValue(TextEditStyles.Standard)]
        public override TextEditStyles TextEditStyle
        {
            get
            {
                return base.TextEditStyle;
            }
            
            set
            {
                base.TextEditStyle = value;
            }
        }
    }
}
