/*
 * Editors repository that supplies the application's own date, check and text repository items as
 * defaults. It also post-processes every item returned through the overridden GetRepositoryItem
 * overloads. Each overload asks the base lookup for an item. If the result is a text-edit item or
 * derives from one, the overload turns off the mask being used as display format, so masks apply
 * while editing and not to the displayed text. OpGridEditorContainerHelper installs this
 * repository for OpGridBase grids.
 */
using System;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.Data.Utils;
using System.ComponentModel.DataAnnotations;
using DevExpress.Data.Mask;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpDefaultEditorsRepository : DevExpress.XtraEditors.Repository.DefaultEditorsRepository
    {
        protected override DevExpress.XtraEditors.Repository.RepositoryItem CreateDefaultDateEdit()
        {
            // NullDate is set to null in place of the item's default value.
            return new OpDateEditRepositoryItem { NullDate = null };
        }

        /// <summary>
        /// The default check editor is the application's check box item.
        /// </summary>
        protected override DevExpress.XtraEditors.Repository.RepositoryItem CreateDefaultCheckEdit()
        {
            return new OpCheckBoxRepositoryItem();
        }

        /// <summary>
        /// The default text editor is the application's text box item.
        /// </summary>
        protected override DevExpress.XtraEditors.Repository.RepositoryItem CreateDefaultTextEdit()
        {
            return new OpTextBoxRepositoryItem();
        }

        /// <summary>
        /// Every overload follows the same pattern: take the base result, then adjust it. Setting
        /// the flag to false is idempotent, so adjusting an item more than once changes nothing.
        /// </summary>
        protected override DevExpress.XtraEditors.Repository.RepositoryItem GetRepositoryItem(System.ComponentModel.DataAnnotations.DataType type, System.Type valueType, object annotationKey)
        {
            DevExpress.XtraEditors.Repository.RepositoryItem editRepositoryItem = base.GetRepositoryItem(type, valueType, annotationKey);
            DisableMaskAsDisplayFormat(editRepositoryItem);
            return editRepositoryItem;
        }

        /// <summary>
        /// Lookup by predefined default-editor kind, with the same post-processing.
        /// </summary>
        protected override DevExpress.XtraEditors.Repository.RepositoryItem GetRepositoryItem(DevExpress.XtraEditors.Repository.DefaultEditorsRepository.DefaultEditor type)
        {
            DevExpress.XtraEditors.Repository.RepositoryItem editRepositoryItem = base.GetRepositoryItem(type);
            DisableMaskAsDisplayFormat(editRepositoryItem);
            return editRepositoryItem;
        }

        /// <summary>
        /// Same lookup also keyed by value type.
        /// </summary>
        protected override DevExpress.XtraEditors.Repository.RepositoryItem GetRepositoryItem(DevExpress.XtraEditors.Repository.DefaultEditorsRepository.DefaultEditor type, System.Type valueType)
        {
            DevExpress.XtraEditors.Repository.RepositoryItem editRepositoryItem = base.GetRepositoryItem(type, valueType);
            DisableMaskAsDisplayFormat(editRepositoryItem);
            return editRepositoryItem;
        }

        /// <summary>
        /// Same lookup also keyed by value type and annotation key.
        /// </summary>
        protected override DevExpress.XtraEditors.Repository.RepositoryItem GetRepositoryItem(DevExpress.XtraEditors.Repository.DefaultEditorsRepository.DefaultEditor type, System.Type valueType, object annotationKey)
        {
            DevExpress.XtraEditors.Repository.RepositoryItem editRepositoryItem = base.GetRepositoryItem(type, valueType, annotationKey);
            DisableMaskAsDisplayFormat(editRepositoryItem);
            return editRepositoryItem;
        }

        /// <summary>
        /// Lookup by value type, the public entry point.
        /// </summary>
        public override DevExpress.XtraEditors.Repository.RepositoryItem GetRepositoryItem(System.Type type)
        {
            DevExpress.XtraEditors.Repository.RepositoryItem editRepositoryItem = base.GetRepositoryItem(type);
            DisableMaskAsDisplayFormat(editRepositoryItem);
            return editRepositoryItem;
        }

        /// <summary>
        /// Lookup by value type with annotation attributes, the same post-processing applied.
        /// </summary>
        public override DevExpress.XtraEditors.Repository.RepositoryItem GetRepositoryItem(System.Type type, DevExpress.Data.Utils.AnnotationAttributes annotationAttributes)
        {
            DevExpress.XtraEditors.Repository.RepositoryItem editRepositoryItem = base.GetRepositoryItem(type, annotationAttributes);
            DisableMaskAsDisplayFormat(editRepositoryItem);
            return editRepositoryItem;
        }

        /// <summary>
        /// Same lookup with an optional data type added.
        /// </summary>
        public override DevExpress.XtraEditors.Repository.RepositoryItem GetRepositoryItem(System.Type type, DevExpress.Data.Utils.AnnotationAttributes annotationAttributes, System.Nullable<System.ComponentModel.DataAnnotations.DataType> dataType)
        {
            DevExpress.XtraEditors.Repository.RepositoryItem editRepositoryItem = base.GetRepositoryItem(type, annotationAttributes, dataType);
            DisableMaskAsDisplayFormat(editRepositoryItem);
            return editRepositoryItem;
        }

        /// <summary>
        /// Lookup by value type and custom type, the same post-processing applied.
        /// </summary>
        protected override DevExpress.XtraEditors.Repository.RepositoryItem GetRepositoryItem(System.Type valueType, System.Type customType, object annotationKey)
        {
            DevExpress.XtraEditors.Repository.RepositoryItem editRepositoryItem = base.GetRepositoryItem(valueType, customType, annotationKey);
            DisableMaskAsDisplayFormat(editRepositoryItem);
            return editRepositoryItem;
        }

        /// <summary>
        /// A null item, or one that is not a text edit, is passed through unchanged.
        /// </summary>
        private void DisableMaskAsDisplayFormat(DevExpress.XtraEditors.Repository.RepositoryItem editRepositoryItem)
        {
            DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit = editRepositoryItem as DevExpress.XtraEditors.Repository.RepositoryItemTextEdit;
            if (textEdit != null)
            {
                textEdit.Mask.UseMaskAsDisplayFormat = false;
            }
        }
    }
}
