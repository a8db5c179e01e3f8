/*
 * Registers Optima repository items with the DevExpress editor registry and hides other editors
 * from the grid designer, but only when DesignModeCheck reports design mode. The inner text-box
 * and spin items register first. Next, every design-time-visible editor whose repository type is
 * not in registeredTypes is hidden by writing false into the private designTimeVisible field of
 * its EditorClassInfo. Finally, the in-place editors register.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors.Registrator;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Inner.Infrastructure;

using OpPopupButtonRepositoryItem = Priteno.Common.View.WinForms.Controls.Infrastructure.OpPopupButtonRepositoryItem;
using OpRadioButtonRepositoryItem = Priteno.Common.View.WinForms.Controls.Infrastructure.OpRadioButtonRepositoryItem;
using OpRadioGroupRepositoryItem = Priteno.Common.View.WinForms.Controls.Infrastructure.OpRadioGroupRepositoryItem;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Takes care of registering custom editors in grids
    /// </summary>
    public static class OpEditorRegistrator
    {
        /// <summary>
        /// Matched by exact Type through List.Contains, so a derived type is not covered. An editor
        /// that should stay visible needs an entry here as well as its own Register call below.
        /// </summary>
        private static readonly List<Type> registeredTypes = new List<Type>
            {
                typeof (OpTextBoxRepositoryItem),
                typeof (OpSpinRepositoryItem),
                typeof (OpDateEditRepositoryItem),
                typeof (OpTimeEditRepositoryItem),
                typeof (OpDropDownGridRepositoryItem),
                typeof (OpDropDownRepositoryItem),
                typeof (OpCountyDropDownRepositoryItem),
                typeof (OpComuneDropDownRepositoryItem),
                typeof (OpMultiColumnDropDownRepositoryItem),
                typeof (OpCheckBoxRepositoryItem),
                typeof (OpRadioButtonRepositoryItem),
                typeof (OpLookupInPlaceEditRepositoryItem),
                typeof (OpButtonEditRepositoryItem),
                typeof (OpCalcEditRepositoryItem),
                typeof (OpProgressBarRepositoryItem),
                typeof (OpMruTextBoxRepositoryItem),
                typeof (OpPopupButtonRepositoryItem),
                typeof (OpTimeSpanEditRepositoryItem),
                typeof (OpImageDropDownRepositoryItem),
                typeof (OpHyperLinkEditRepositoryItem),
                typeof (OpDropDownTextEditRepositoryItem),
                typeof (OpPictureEditRepositoryItem),
                typeof (OpCheckedComboBoxRepositoryItem)
            };
        
        /// <summary>
        /// Arrange editor in grids and makes them default (?)
        /// </summary>
        public static void RegisterOptimaEditors()
        {
            // Outside design mode, the method returns without registering or hiding anything.
            if (DesignModeCheck.DesignMode)
            {
                RegisterRepositoryItems();
                // Runs between the two registration steps. It sees whatever is in the registry at
                // that point, including anything the inner Register calls added, while editors
                // registered after it are never visited.
                MakeOnlyOptimaEditorVisibleInGrids();
                RegisterRepositoryItemsInPlaceEditors();
            }
        }

        static void RegisterRepositoryItems()
        {
            OpInnerTextBoxRepositoryItem.Register();
            OpInnerSpinRepositoryItem.Register();
        }
        
        static void RegisterRepositoryItemsInPlaceEditors()
        {
            OpTextBoxRepositoryItem.Register();
            OpSpinRepositoryItem.Register();
            OpDateEditRepositoryItem.Register();
            OpTimeEditRepositoryItem.Register();
            OpDropDownGridRepositoryItem.Register();
            OpDropDownRepositoryItem.Register();
            OpComuneDropDownRepositoryItem.Register();
            OpCountyDropDownRepositoryItem.Register();
            OpMultiColumnDropDownRepositoryItem.Register();
            OpCheckBoxRepositoryItem.Register();
            OpRadioButtonRepositoryItem.Register();
            OpRadioGroupRepositoryItem.Register();
            OpLookupInPlaceEditRepositoryItem.Register();
            OpButtonEditRepositoryItem.Register();
            OpCalcEditRepositoryItem.Register();
            OpProgressBarRepositoryItem.Register();
            OpMruTextBoxRepositoryItem.Register();
            OpPopupButtonRepositoryItem.Register();
            OpTimeSpanEditRepositoryItem.Register();
            OpImageDropDownRepositoryItem.Register();
            OpHyperLinkEditRepositoryItem.Register();
            OpDropDownTextEditRepositoryItem.Register();
            OpPictureEditRepositoryItem.Register();
            OpCheckedComboBoxRepositoryItem.Register();
        }

        static void MakeOnlyOptimaEditorVisibleInGrids()
        {
            // Walks the shared default registry, so hidden editors are hidden for the whole
            // registry rather than for one grid.
            foreach (EditorClassInfo repositoryItemInfo in EditorRegistrationInfo.Default.Editors)
            {
                if (repositoryItemInfo.DesignTimeVisible && !registeredTypes.Contains(repositoryItemInfo.RepositoryType))
                {
                    try
                    {
                        // The private field is written by reflection. Any exception is swallowed,
                        // which leaves that editor visible and lets the loop continue with the
                        // next one.
                        ReflectionHelper.SetField(
                            typeof(EditorClassInfo),
                            repositoryItemInfo,
                            "designTimeVisible",
                            false);
                    }
                    catch
                    {
                        // Kastowanie wyjątków..
                    }
                }
            }
        }
    }
}
