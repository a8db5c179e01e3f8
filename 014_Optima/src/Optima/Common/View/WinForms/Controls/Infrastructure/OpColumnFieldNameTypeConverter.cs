/*
 * Type converter that lists field names for a grid or tree-list column in property editing. It
 * loads the names from the data provider type named on the column's owning control.
 * GetStandardValuesSupported does the loading and keeps the result in a field, and
 * GetStandardValues sorts and returns it. Until a load has succeeded on this instance, the base
 * converter's values are used. The list is not exclusive, so a name that is not in it can still be
 * typed.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using System.ComponentModel;
using System.IO;
using System.Reflection.Emit;
using System.Reflection;
using System.Data.SqlTypes;
using Optima.Common.View.WinForms.Controls.TreeLists;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using System.Collections;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpColumnFieldNameTypeConverter : StringConverter
    {
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (fields == null)
                return base.GetStandardValues(context);

            // Sorts the stored array in place, so the kept list stays sorted between calls.
            Array.Sort(fields);
            return new StandardValuesCollection((ICollection)fields);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // A context instance that is neither column type leaves this empty, so the method
            // reports no list.
            string dataProviderName = String.Empty;

            object instance = context.Instance;

            if (instance is OpGridColumn)
            {
                // The grid is reached through the column's view. A grid that is not an OpGridBase
                // gives no list.
                OpGridBase grid = (instance as OpGridColumn).View.GridControl as OpGridBase;
                if (grid == null)
                    return false;

                dataProviderName = grid.DataProviderTypeName;
            }
            else if (instance is OpTreeListColumn)
            {
                OpTreeListBase treeList = (instance as OpTreeListColumn).TreeList as OpTreeListBase;
                if (treeList == null)
                    return false;

                dataProviderName = treeList.DataProviderTypeName;
            }

            if (string.IsNullOrEmpty(dataProviderName))
                return false;

            // Load failures such as a missing assembly, a type-load error, reflection errors or a
            // security error are turned into "not supported". Other exceptions propagate. On
            // failure, fields keeps whatever an earlier load stored.
            try
            {
                DataProviderFieldLoader loader = new DataProviderFieldLoader();
                fields = loader.LoadFields(dataProviderName);
                return true;
            }
            catch (TargetInvocationException)
            {
                return false;
            }
            catch (TypeLoadException) { return false; }
            catch (FileNotFoundException) { return false; }
            catch (FileLoadException) { return false; }
            catch (MethodAccessException) { return false; }
            catch (MemberAccessException) { return false; }
            catch (TargetParameterCountException) { return false; }
            catch (System.Security.SecurityException) { return false; }
        }

        /// <summary>
        /// Names from the last successful load. They are shared by later calls on this converter
        /// instance.
        /// </summary>
        private string[] fields = null;
    }
}
