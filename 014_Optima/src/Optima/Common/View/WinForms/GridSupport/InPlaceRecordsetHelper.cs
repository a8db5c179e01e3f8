/*
 * Keeps a recordset-backed business object in step with the DataRow shown in a DevExpress grid
 * view or tree list while in-place recordset editing is on. Attach hooks cell-change, new-row and
 * lookup value-change events. Each handler maps the edited DataRow to its object through
 * ItemDelegate, wrapping it in a proxy when UseProxy is set. It writes the converted cell value
 * into the object property named by the column's ObjectBehindRecordsetFieldName, then rebuilds
 * every mapped cell of the row from the object. GridDataRowPropertyDescriptor exposes one DataRow
 * field as a property that can be read but discards writes.
 */
using System;
using System.Linq;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Controls;
using System.ComponentModel;
using System.Data;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.Helpers;
using System.Linq.Expressions;
using CDNBase;
using DevExpress.Data.Access;
using Optima.Common.Proxy;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.Messages;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors.Repository;
using Optima.Common.View.WinForms.Lookups;
using DevExpress.XtraTreeList.Columns;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.ViewResources;
using System.Reflection;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using LookupInPlaceValueChangedEventArgs = Priteno.Common.View.WinForms.Lookups.LookupInPlaceValueChangedEventArgs;
namespace Optima.Common.View.WinForms.GridSupport
{
    /// <summary>
    /// One instance serves one control at a time; the hook state and the cached control references
    /// live in the fields below and are shared by both the grid and the tree list paths.
    /// </summary>
    public class InPlaceRecordsetHelper
    {
        public InPlaceRecordsetHelper() { }
        /// <summary>
        /// Passes false, which unhooks any handlers and then clears every cached control reference.
        /// </summary>
        public void Detach(IListControl listControl)
        {
            Attach(listControl, false);
        }

        /// <summary>
        /// Hooks handlers only while Enabled is true; otherwise it just caches the control, so a
        /// later switch of InPlaceEditType can hook it through EnabledChanged.
        /// </summary>
        public void Attach(IListControl listControl)
        {
            Attach(listControl, true);
        }

        /// <summary>
        /// Maps a DataRow to its recordset object; GetRecordsetRow calls it without a null check,
        /// so it must be set before any hooked event fires.
        /// </summary>
        public GetCollectionItemDelegate ItemDelegate { get; set; }

        ViewContext viewContext = null;
        /// <summary>
        /// Needed by ShowComException, which reaches ViewManager through it to display COM error
        /// messages.
        /// </summary>
        public ViewContext ViewContext
        {
            get { return this.viewContext; }
            set { this.viewContext = value; }
        }

        private ProxyProvider proxyProvider = null;
        /// <summary>
        /// Used only when UseProxy is true, to wrap recordset objects that are not already IProxy.
        /// </summary>
        public ProxyProvider ProxyProvider
        {
            get { return this.proxyProvider; }
            set { this.proxyProvider = value; }
        }

        /// <summary>
        /// True for both recordset kinds; Default or any other type leaves the helper inactive.
        /// </summary>
        public bool Enabled
        {
            get { return InPlaceEditType.In(InPlaceEditType.RecordsetWithProxy, InPlaceEditType.Recordset); }
        }

        public bool UseProxy
        {
            get { return InPlaceEditType == InPlaceEditType.RecordsetWithProxy; }
        }

        private InPlaceEditType inPlaceEditType = InPlaceEditType.Default;
        /// <summary>
        /// Re-attaches only when Enabled flips. For example, going from Recordset to
        /// RecordsetWithProxy keeps Enabled true, so the hooks stay and only the proxy wrapping in
        /// GetRecordsetRow changes.
        /// </summary>
        public InPlaceEditType InPlaceEditType
        {
            get { return this.inPlaceEditType; }
            set
            {
                if (this.inPlaceEditType != value)
                {
                    bool oldEnabled = Enabled;
                    this.inPlaceEditType = value;
                    if (oldEnabled != Enabled)
                        EnabledChanged();
                }
            }
        }

        /// <summary>
        /// Works on the cached listControl. Turning Enabled off runs Attach with false, which also
        /// clears that cache, so turning it back on hooks nothing until Attach is called again.
        /// </summary>
        private void EnabledChanged()
        {
            if (listControl != null)
                Attach(listControl, Enabled);
        }


        /// <summary>
        /// At most one of infraListControl and treeListControl is non-null after Attach; isAttached
        /// is one flag shared by both branches.
        /// </summary>
        private IListControl listControl = null;
        private OpGridBase infraListControl = null;
        private OpGridViewBase infraGridView = null;
        private OpTreeListBase treeListControl = null;
        private bool isAttached = false;

        /// <summary>
        /// Hooks when attach and Enabled are true and nothing is hooked yet; in every other case,
        /// if something is hooked, it unhooks. A second call with attach true while already
        /// attached therefore falls into the unhook branch.
        /// </summary>
        private void Attach(IListControl control, bool attach)
        {
            listControl = control;
            this.infraListControl = control as OpGridBase;
            this.treeListControl = control as OpTreeListBase;
            if (this.infraListControl != null)
            {
                // The grid path needs MainView to be an OpGridViewBase; otherwise no handlers are
                // added or removed for the grid.
                this.infraGridView = this.infraListControl.MainView as OpGridViewBase;
                if (this.infraGridView != null)
                {
                    if (attach && Enabled && !isAttached)
                    {
                        isAttached = true;
                        this.infraGridView.CellValueChanged += new CellValueChangedEventHandler(infraGridView_CellValueChanged);
                        this.infraGridView.InitNewRow += new InitNewRowEventHandler(infraGridView_InitNewRow);
                        // Only the lookup repository items present in the collection at this
                        // moment are subscribed; the unhook loop walks the same collection.
                        foreach (RepositoryItem item in this.infraListControl.RepositoryItems)
                        {
                            OpLookupInPlaceEditRepositoryItem lookupItem = item as OpLookupInPlaceEditRepositoryItem;
                            if (lookupItem != null)
                            {
                                lookupItem.Lookup.ValueChanged += new EventHandler<LookupInPlaceValueChangedEventArgs>(RepositoryItem_ValueChanged);
                            }
                        }
                    }
                    else if (isAttached)
                    {
                        isAttached = false;
                        // Removing a freshly created delegate works because delegate equality
                        // compares the target and the method.
                        this.infraGridView.CellValueChanged -= new CellValueChangedEventHandler(infraGridView_CellValueChanged);
                        this.infraGridView.InitNewRow -= new InitNewRowEventHandler(infraGridView_InitNewRow);
                        foreach (RepositoryItem item in this.infraListControl.RepositoryItems)
                        {
                            OpLookupInPlaceEditRepositoryItem lookupItem = item as OpLookupInPlaceEditRepositoryItem;
                            if (lookupItem != null)
                            {
                                lookupItem.Lookup.ValueChanged -= new EventHandler<LookupInPlaceValueChangedEventArgs>(RepositoryItem_ValueChanged);
                            }
                        }
                    }
                }
            }
            else if (this.treeListControl != null)
            {
                if (attach && Enabled && !isAttached)
                {
                    isAttached = true;
                    this.treeListControl.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(treeListControl_CellValueChanged);
                    foreach (RepositoryItem item in this.treeListControl.RepositoryItems)
                    {
                        OpLookupInPlaceEditRepositoryItem lookupItem = item as OpLookupInPlaceEditRepositoryItem;
                        if (lookupItem != null)
                        {
                            lookupItem.Lookup.ValueChanged += new EventHandler<LookupInPlaceValueChangedEventArgs>(treeList_RepositoryItem_ValueChanged);
                        }
                    }
                }
                else if (isAttached)
                {
                    isAttached = false;
                    this.treeListControl.CellValueChanged -= new DevExpress.XtraTreeList.CellValueChangedEventHandler(treeListControl_CellValueChanged);
                    foreach (RepositoryItem item in this.treeListControl.RepositoryItems)
                    {
                        OpLookupInPlaceEditRepositoryItem lookupItem = item as OpLookupInPlaceEditRepositoryItem;
                        if (lookupItem != null)
                        {
                            lookupItem.Lookup.ValueChanged -= new EventHandler<LookupInPlaceValueChangedEventArgs>(treeList_RepositoryItem_ValueChanged);
                        }
                    }
                }
            }
            // Runs after any unhooking, so the helper keeps no reference to the control once
            // detached.
            if (!attach)
            { // fully detach everything
                this.treeListControl = null;
                this.listControl = null;
                this.infraListControl = null;
                this.infraGridView = null;

            }
        }

        /// <summary>
        /// Fills a newly created grid row from its recordset object, so values the object already
        /// holds show up immediately.
        /// </summary>
        void infraGridView_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            var recRow = this.infraGridView.GetDataRow(e.RowHandle);
            object recordsetRow = GetRecordsetRow(recRow);
            if (recordsetRow != null)
            {
                PropertyDescriptorCollection columnDescriptors = TypeDescriptor.GetProperties(recordsetRow.GetType());
                RefreshRow(e.RowHandle, recRow, columnDescriptors, recordsetRow);
            }
        }

        void infraGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            DataRow recRow = this.infraGridView.GetDataRow(e.RowHandle);
            object recordsetRow = GetRecordsetRow(recRow);
            var col = (OpGridColumn)e.Column;
            // Only columns mapped both to an object property and to a DataRow field are written
            // back; for any other column the handler does nothing.
            if (recordsetRow != null && !string.IsNullOrEmpty(col.ObjectBehindRecordsetFieldName) && !string.IsNullOrEmpty(col.FieldName))
            {
                PropertyDescriptorCollection columnDescriptors = TypeDescriptor.GetProperties(recordsetRow.GetType());

                object oldRecordsetValue = null;
                try
                {
                    // Dotted member names resolve through ComplexPropertyDescriptorReflection;
                    // plain names resolve from the descriptor collection.
                    PropertyDescriptor columnDescriptor = GetColumnDescriptor(recordsetRow, col.ObjectBehindRecordsetFieldName, columnDescriptors);
                    if (columnDescriptor == null)
                    {
                        // A property missing on the object is shown as a column error, and the row
                        // is not refreshed.
                        this.infraGridView.SetColumnError(col, String.Format(InPlaceRecordsetHelperResources.NoDescriptorError, recordsetRow.GetType(), col.ObjectBehindRecordsetFieldName));
                        return;
                    }
                    // Reading the prior value is best effort; a failure leaves it null, which
                    // later turns off the restore step.
                    try
                    {
                        oldRecordsetValue = columnDescriptor.GetValue(recordsetRow);
                    }
                    catch (Exception)
                    {
                    }                    

                    // The raw cell value goes through ConvertValue first, so a DBNull cell becomes
                    // null before it reaches the object.
                    columnDescriptor.SetValue(recordsetRow, ConvertValue(recRow[col.FieldName], columnDescriptor));
                }
                catch (Exception exc)
                {
                    // When the write fails, the cell is put back to the object's prior value if
                    // one was read; a null prior value leaves the user's entry in the cell.
                    if (oldRecordsetValue != null)
                    {
                        recRow[col.FieldName] = oldRecordsetValue;
                    }

                    // A COM error whose code maps to a message id other than the two validation
                    // ids is rethrown; any other failure is swallowed and the refresh below shows
                    // the object's actual values.
                    if (exc is COMException)
                    {
                        if (IsUnexpectedComException((COMException)exc))
                        {
                            throw;
                        }
                    }
                }
                RefreshRow(e.RowHandle, recRow, columnDescriptors, recordsetRow); // zawsze odbudowujemy cały wiersz ebiektu na podstawie wiersza rekordsetu (i na podstawie pól nie backujących obiektów context-free)
            }
        }

        void treeListControl_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            // The tree list path casts the node record to DataRowView directly, so it expects
            // DataView-bound data.
            var recRow = ((DataRowView)this.treeListControl.GetDataRecordByNode(e.Node)).Row;
            var recordsetRow = GetRecordsetRow(recRow);
            var col = (OpTreeListColumn)e.Column;
            if (recordsetRow != null && !string.IsNullOrEmpty(col.ObjectBehindRecordsetFieldName) && !string.IsNullOrEmpty(col.FieldName))
            {
                PropertyDescriptorCollection columnDescriptors = TypeDescriptor.GetProperties(recordsetRow.GetType());
                object oldRecordsetValue = null;
                try
                {
                    PropertyDescriptor columnDescriptor = GetColumnDescriptor(recordsetRow, col.ObjectBehindRecordsetFieldName, columnDescriptors);
                    if (columnDescriptor == null)
                    {
                        this.treeListControl.SetColumnError(col, String.Format(InPlaceRecordsetHelperResources.NoDescriptorError, recordsetRow.GetType(), col.ObjectBehindRecordsetFieldName));
                        return;
                    }
                    try
                    {
                        oldRecordsetValue = columnDescriptor.GetValue(recordsetRow);
                    }
                    catch (Exception)
                    {
                    }
                    columnDescriptor.SetValue(recordsetRow, ConvertValue(recRow[col.FieldName], columnDescriptor));
                }
                catch (Exception exc)
                {
                    if (oldRecordsetValue != null)
                    {
                        recRow[col.FieldName] = oldRecordsetValue;
                    }

                    if (exc is COMException)
                    {
                        if (IsUnexpectedComException((COMException)exc))
                        {
                            throw;
                        }
                    }
                }
                RefreshRow(recRow, columnDescriptors, recordsetRow); // zawsze odbudowujemy cały wiersz ebiektu na podstawie wiersza rekordsetu (i na podstawie pól nie backujących obiektów context-free)
            }
        }


        /// <summary>
        /// Fires when an in-place lookup changes; the affected row is taken as the grid's focused
        /// row, not from the event.
        /// </summary>
        private void RepositoryItem_ValueChanged(object sender, LookupInPlaceValueChangedEventArgs e)
        {
            DataRow recRow = this.infraGridView.GetDataRow(this.infraGridView.FocusedRowHandle);
            object recordsetRow = GetRecordsetRow(recRow);
            if (recordsetRow != null)
            {
                PropertyDescriptorCollection columnDescriptors = TypeDescriptor.GetProperties(recordsetRow.GetType());
                // Looks up the property by plain name only; a dotted ValueProperty yields null
                // here.
                var valuePropertyDescriptor = columnDescriptors[e.ValueProperty];
                // When the lookup has already stored the value itself, only the refresh is needed.
                if (e.WasSaved)
                {
                    RefreshRow(this.infraGridView.FocusedRowHandle, recRow, columnDescriptors, recordsetRow);
                }
                else
                {
                    if (valuePropertyDescriptor != null)
                    {
                        object oldValue = null;
                        try
                        {
                            oldValue = valuePropertyDescriptor.GetValue(recordsetRow);
                        }
                        catch (Exception exc)
                        {
                            // A read failure that wraps a COMException is tolerated and leaves
                            // oldValue null; any other failure propagates.
                            if (!(exc.InnerException is COMException)) // takijest zachowanie ADODB
                                throw;
                        }

                        // A null-safe inequality. An old value of 5 with a new value of 5 skips
                        // the write; an old null with a new DBNull counts as changed because
                        // DBNull is not null.
                        bool hasChanged =
                            (oldValue == null && e.Value != null)
                            || (oldValue != null && e.Value == null)
                            || (oldValue != null && !oldValue.Equals(e.Value))
                            ;

                        if (hasChanged)
                        {
                            try
                            {
                                valuePropertyDescriptor.SetValue(recordsetRow, e.Value);
                            }
                            catch (Exception exc)
                            {
                                if (exc is COMException)
                                {
                                    // A failed write of an empty value (null, "", boxed int 0 or
                                    // DBNull) is ignored silently; any other value marks the event
                                    // invalid and shows the error.
                                    if (!ObjectIsNullEmptyOrDBNull(e.Value))
                                    {
                                        e.Valid = false;

                                        ShowComException((COMException)exc);
                                    }
                                }
                            }
                        }

                        // Runs only when the descriptor was found; in the tree list variant the
                        // refresh also runs without one.
                        RefreshRow(this.infraGridView.FocusedRowHandle, recRow, columnDescriptors, recordsetRow);
                    }
                }
            }
        }

        void treeList_RepositoryItem_ValueChanged(object sender, LookupInPlaceValueChangedEventArgs e)
        {
            DataRow recRow = null;
            // The tree list record may come back as a DataRowView or a bare DataRow; any other
            // type leaves recRow null and the handler does nothing.
            object recordRow = this.treeListControl.GetDataRecordByNode(this.treeListControl.FocusedNode);
            if (recordRow is DataRowView)
                recRow = ((DataRowView)recordRow).Row;
            else if (recordRow is DataRow)
                recRow = (DataRow)recordRow;
            if (recRow != null)
            {
                object recordsetRow = GetRecordsetRow(recRow);
                if (recordsetRow == null)
                    return;
                PropertyDescriptorCollection columnDescriptors = TypeDescriptor.GetProperties(recordsetRow.GetType());
                var valuePropertyDescriptor = columnDescriptors[e.ValueProperty];
                if (e.WasSaved)
                {
                    RefreshRow(recRow, columnDescriptors, recordsetRow);
                }
                else
                {
                    if (valuePropertyDescriptor != null)
                    {
                        object oldValue = null;
                        try
                        {
                            oldValue = valuePropertyDescriptor.GetValue(recordsetRow);
                        }
                        catch (Exception exc)
                        {
                            if (!(exc.InnerException is COMException)) // takijest zachowanie ADODB
                                throw;
                        }

                        bool hasChanged =
                            (oldValue == null && e.Value != null)
                            || (oldValue != null && e.Value == null)
                            || (oldValue != null && !oldValue.Equals(e.Value))
                            ;

                        if (hasChanged)
                        {
                            try
                            {
                                valuePropertyDescriptor.SetValue(recordsetRow, e.Value);
                            }
                            catch (Exception exc)
                            {
                                if (exc is COMException)
                                {
                                    if (!ObjectIsNullEmptyOrDBNull(e.Value))
                                    {
                                        e.Valid = false;

                                        ShowComException((COMException)exc);
                                    }
                                }
                            }
                        }
                    }
                    RefreshRow(recRow, columnDescriptors, recordsetRow);
                }
            }
        }

        /// <summary>
        /// Copies every mapped column from the object into the DataRow inside one BeginEdit/EndEdit
        /// pair. A failure on one column becomes that column's error and does not stop the others.
        /// Unmapped columns are copied straight from the recordset Fields when the object is an
        /// IInitializeRS and has a field of that name.
        /// </summary>
        private void RefreshRow(int rowHandle, DataRow dataRow, PropertyDescriptorCollection columnDescriptors, object recordsetRow)
        {
            {
                dataRow.BeginEdit();
                foreach (OpGridColumn gridColumn in this.infraGridView.Columns)
                {
                    if (!string.IsNullOrEmpty(gridColumn.ObjectBehindRecordsetFieldName) && !string.IsNullOrEmpty(gridColumn.FieldName))
                    {
                        try
                        {
                            var columnDescriptor = GetColumnDescriptor(recordsetRow, gridColumn.ObjectBehindRecordsetFieldName, columnDescriptors);
                            if (columnDescriptor != null)
                            {
                                var val = columnDescriptor.GetValue(recordsetRow);

                                dataRow[gridColumn.FieldName] = val;
                            }
                        }
                        catch (Exception exc)
                        {
                            this.infraGridView.SetColumnError(gridColumn, exc.Message);
                        }
                    }
                    // przypadki kontextfree
                    else if (recordsetRow is CDNBase.IInitializeRS)
                    {
                        CDNBase.IInitializeRS initRecordset = recordsetRow as CDNBase.IInitializeRS;
                        if (initRecordset.Recordset.Fields.Contains(gridColumn.FieldName))
                        {
                            dataRow[gridColumn.FieldName] = initRecordset.Recordset.Fields[gridColumn.FieldName].Value;
                        }
                    }
                }
                dataRow.EndEdit();
                // bardzo wazne - wymuszenie pobrania poprawnej wartości wyliczanego pola
                this.infraGridView.RefreshRow(rowHandle);
            }
        }

        /// <summary>
        /// The tree list version copies mapped columns only, then repaints the whole control rather
        /// than one row.
        /// </summary>
        private void RefreshRow(DataRow recRow, PropertyDescriptorCollection columnDescriptors, object recordsetRow)
        {
            {
                recRow.BeginEdit();
                foreach (OpTreeListColumn listColumn in this.treeListControl.Columns)
                {
                    if (!string.IsNullOrEmpty(listColumn.ObjectBehindRecordsetFieldName) && !string.IsNullOrEmpty(listColumn.FieldName))
                    {
                        try
                        {
                            var columnDescriptor = GetColumnDescriptor(recordsetRow, listColumn.ObjectBehindRecordsetFieldName, columnDescriptors);
                            if (columnDescriptor != null)
                            {
                                var val = columnDescriptor.GetValue(recordsetRow);

                                recRow[listColumn.FieldName] = val;
                            }
                        }
                        catch (Exception exc)
                        {
                            this.treeListControl.SetColumnError(listColumn, exc.Message);
                        }
                    }
                }
                recRow.EndEdit();
                // bardzo wazne - wymuszenie pobrania poprawnej wartości wyliczanego pola
                this.treeListControl.Refresh();
            }
        }

        /// <summary>
        /// Returns null when ItemDelegate throws a COMException; every caller treats null as
        /// "nothing to sync". Other exceptions propagate.
        /// </summary>
        private object GetRecordsetRow(DataRow recRow)
        {
            object recordsetRow = null;
            try
            {
                recordsetRow = ItemDelegate(recRow);
                // When UseProxy is set, an object that is already IProxy is returned as is;
                // anything else is wrapped by ProxyProvider.
                if ((UseProxy) && (!(recordsetRow is IProxy)))
                    recordsetRow = this.proxyProvider.NewProxy(recordsetRow);
            }
            catch (COMException)
            {
                // wtedy rekord jest empty i zwracamy null
            }
            return recordsetRow;

        }

        /// <summary>
        /// A name such as "A.B" gets a complex descriptor built for this object; a plain name is
        /// looked up in the collection and yields null when absent.
        /// </summary>
        private PropertyDescriptor GetColumnDescriptor(object recordsetRow, string dataMember, PropertyDescriptorCollection columnDescriptors)
        {
            if (dataMember.Contains('.'))
                return new ComplexPropertyDescriptorReflection(recordsetRow, dataMember);
            return columnDescriptors[dataMember];
        }


        /// <summary>
        /// Null or DBNull yields null. A value already assignable to the property type, or any
        /// value when that type is null, is returned unchanged. Otherwise the property's
        /// TypeConverter is tried, then Convert.ChangeType.
        /// </summary>
        public object ConvertValue(object val, PropertyDescriptor descriptor)
        {
            Type recordsetRowDataType = descriptor.PropertyType;
            bool valueIsNullOrDBNull = (val == null || DBNull.Value.Equals(val));
            Type dataRowDataType = valueIsNullOrDBNull ? null : val.GetType();

            if ((valueIsNullOrDBNull || recordsetRowDataType == null)
                || recordsetRowDataType.IsAssignableFrom(dataRowDataType))
            {
                return (val == DBNull.Value) ? null : val;
            }
            var converter = descriptor.Converter;
            // For an int property, the string "12" converts through the converter to 12, while "x"
            // makes the converter throw and yields null. A decimal 12.6 is not accepted by that
            // converter, so ChangeType rounds it to 13.
            if (converter != null && converter.CanConvertFrom(dataRowDataType))
            {
                try
                {
                    return converter.ConvertFrom(val);
                }
                catch
                {
                    return null;
                }
            }
            // ChangeType can throw for values it cannot convert; the cell-change handlers catch
            // that like any other failed write.
            return Convert.ChangeType(val, recordsetRowDataType);
        }

        private bool ObjectIsNullEmptyOrDBNull(object obj)
        {
            // object.Equals(obj, 0) matches only a boxed int zero; 0L or 0m do not count as empty
            // here.
            return (obj == null || string.Empty.Equals(obj) || object.Equals(obj, 0)
                    || DBNull.Value.Equals(obj)
            );
        }

        /// <summary>
        /// Shows the error only when its code maps to a message id and that id is neither of the
        /// two validation ids; codes with no mapping are not shown.
        /// </summary>
        private void ShowComException(COMException exception)
        {
            var id = exception.ErrorCode.ToOptimaMessageId();
            if (id.HasValue)
            {
                if (id != OptimaMessageId.GIN_DBIError && id != OptimaMessageId.ICDN_ValidateGIN)
                {
                    this.viewContext.ViewManager.ShowMessage(exception);
                }
            }
        }

        /// <summary>
        /// Uses the same rule as ShowComException: a code with no mapped id, or one of the two
        /// validation ids, counts as expected and is swallowed by the callers.
        /// </summary>
        private bool IsUnexpectedComException(COMException exception)
        {
            var id = exception.ErrorCode.ToOptimaMessageId();
            if (id.HasValue)
            {
                if (id != OptimaMessageId.GIN_DBIError && id != OptimaMessageId.ICDN_ValidateGIN)
                {
                    return true;
                }
            }
            return false;
        }

    }

    /// <summary>
    /// Reads the named field from a DataRow, or from the Row of a DataRowView, and returns null for
    /// any other component; ResetValue and SetValue do nothing, so values can be read through it
    /// but not written.
    /// </summary>
    public class GridDataRowPropertyDescriptor : PropertyDescriptor
    {
        public GridDataRowPropertyDescriptor(string fieldName, Type propertyType)
            : base(fieldName, null)
        {
            this.fieldName = fieldName;
            this.propertyType = propertyType;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(DataRow); }
        }

        public override object GetValue(object component)
        {
            var rowComponent = component as DataRowView;
            var row = rowComponent != null ? rowComponent.Row : component as DataRow;
            return row == null ? null : row[this.fieldName];
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type PropertyType
        {
            get { return this.propertyType; }
        }

        public override void ResetValue(object component)
        {
            // do nothing
        }

        public override void SetValue(object component, object value)
        {
            // do nothing
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        private string fieldName;
        private Type propertyType;
    }
}
