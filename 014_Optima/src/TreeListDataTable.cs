/*
 * DataTable that fills its rows from an IListDataProvider, using the tree list's field names, and
 * acts as the tree list's key adapter. The constructor subscribes to field-name changes and then
 * does an unfiltered first load. ReloadWithFilter clears and refills the table between
 * BeginLoadData and EndLoadData and records the filter it used. Keys come from the provider's
 * GetRowKey, and key lookup and inversion both scan every loaded row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Controls.TreeLists;

/// <summary>
/// Dziedziczy z DataTable. Implementuje interfejs ITreeListDataAdapter oraz metody GetNodeKey, GetRowByKey, InvertedKeys, 
/// które wykorzystują podane IListDataProvider List w konstruktorze
/// </summary>
internal class TreeListDataTable : DataTable, ITreeListDataAdapter
{
    private IListDataProvider dataProvider = null;
    private OpTreeListBase treeList = null;
    /// <summary>
    /// Holds the filter of the last finished load; Refresh sets it back to empty.
    /// </summary>
    private string activeFilterExpression = String.Empty;

    public TreeListDataTable(OpTreeListBase treeList, IListDataProvider dataProvider)
        : base()
    {
        this.dataProvider = dataProvider;
        this.treeList = treeList;

        treeList.FieldNamesChanged += TreeList_FieldNamesChanged;

        // The first load runs with no filter and no column names.
        Refresh();
    }

    public string ActiveFilterExpression
    {
        get { return activeFilterExpression; }
    }

    #region ITreeListDataAdapter Members

    IListDataProvider ITreeListDataAdapter.DataProvider
    {
        get { return dataProvider; }
    }

    public object GetNodeKey(object dataRecord)
    {
        // Accepts a DataRowView or a DataRow; any other record, null included, gives a null key.
        DataRow row = GetDataRow(dataRecord);
        if (row != null)
        {
            return dataProvider.GetRowKey(row);
        }
        return null;
    }

    public DataRow GetRowByKey(object key)
    {
        foreach (DataRow row in Rows)
        {
            // Static object.Equals is null-safe and compares boxed values by their value, so a
            // boxed 5 matches a boxed 5; the first matching row wins.
            if (Equals(dataProvider.GetRowKey(row), key)) return row;
        }
        return null;
    }

    /// <summary>
    /// Keys of loaded rows that are not in inputKeys, in row order; rows keyed 1, 2, 3 with
    /// inputKeys {1, 3} give {2}.
    /// </summary>
    public object[] InvertedKeys(IList<object> inputKeys)
    {
        List<object> inverted = new List<object>();
        foreach (DataRow row in Rows)
        {
            object nodeKey = GetNodeKey(row);
            if (!inputKeys.Contains(nodeKey))
            {
                inverted.Add(nodeKey);
            }
        }
        return inverted.ToArray();
    }

    #endregion

    public void Refresh()
    {
        ReloadWithFilter(String.Empty, null);
    }

    public void ReloadWithFilter(string filter, string[] columnNames)
    {
        // Pauses notifications and index upkeep while the table is cleared and filled again.
        BeginLoadData();
        Clear();
        dataProvider.LoadAllData(this, treeList.FieldNames, filter, columnNames);
        // Set only after the provider's load returns.
        activeFilterExpression = filter;
        EndLoadData();
    }
    
    protected DataRow GetDataRow(object dataRecord)
    {
        if (dataRecord is DataRowView)
        {
            return (dataRecord as DataRowView).Row;
        }
        if (dataRecord is DataRow)
        {
            return (dataRecord as DataRow);
        }
        return null;
    }

    private void TreeList_FieldNamesChanged(object sender, DataViewerFieldNamesChangedEventArgs e)
    {
        // Only added field names cause a reload; other changes leave the loaded rows as they are.
        if (e.FieldNamesAdded)
        {
            Refresh();
        }
    }
}
