/*
 * Builds and queries a lookup table for drop-down editors that maps each key to a display value
 * and an active flag. The static Create overloads fill the table from an IDictionary, from
 * IComplexValue items, or from the rows of a DataTable or DataView. An entry is marked inactive
 * when a named property or column equals a given marker value. Callers then use ActiveKeys or
 * IsValueInactive to tell which entries are inactive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.Helpers;

namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    public class OpDropDownDataSource : Dictionary<object, IComplexValue>
    {
        public OpDropDownDataSource() {}

        public OpDropDownDataSource(OpDropDownDataSource dataSource)
            : base(dataSource){}

        /// <summary>
        /// Builds a new array on every read, so it is a snapshot that later changes to the table do
        /// not update.
        /// </summary>
        public ICollection ActiveKeys => this.Where(o => o.Value.Active).Select(o => o.Key).ToArray();

        /// <summary>
        /// A key that is not in the table counts as active and returns false.
        /// </summary>
        public bool IsValueInactive(Object value)
        {
            return ContainsKey(value) ? !this[value].Active : false;
        }

        public static OpDropDownDataSource Create(IDictionary dictionary, string inactiveProperty, object inactiveValue)
        {
            var table = new OpDropDownDataSource();
            // Inactive marking happens only when a property name is given and the marker is
            // neither null nor DBNull; otherwise every entry stays active.
            bool propertyAvailable = !string.IsNullOrEmpty(inactiveProperty) && !inactiveValue.IsNullOrDBNull();

            foreach (DictionaryEntry entry in dictionary)
            {
                bool available = true;
                if (propertyAvailable)
                {
                    available = !Equals(inactiveValue, ReflectionHelper.GetProperty(entry.Value, inactiveProperty));
                }
                // Values that already implement IComplexValue are stored as they are, so the
                // availability computed above applies only to plain values wrapped in
                // ComplexValue.
                if (entry.Value is IComplexValue)
                {
                    table.Add(entry.Key, (IComplexValue)entry.Value);
                }
                else
                {
                    table.Add(entry.Key, new ComplexValue(entry.Value, available));
                }
            }
            return table;
        }

        public static OpDropDownDataSource Create(ICollection<IComplexValue> collection)
        {
            var table = new OpDropDownDataSource();

            foreach (var item in collection)
            {
                // Keys come from each item's Value, so two items with equal values make
                // Dictionary.Add throw ArgumentException.
                table.Add(item.Value, item);
            }

            return table;
        }

        public static OpDropDownDataSource Create(System.Data.DataTable table, int keyIndex, int valueIndex,
            string inactiveProperty,
            object inactiveValue)
        {
            var dropDownSource = new OpDropDownDataSource();
            // The column must also exist; if it does not, every row is active instead of the
            // lookup failing.
            bool propertyAvailable = !string.IsNullOrEmpty(inactiveProperty) && !inactiveValue.IsNullOrDBNull() &&
                                     (table.Columns.Contains(inactiveProperty));
            foreach (System.Data.DataRow row in table.Rows)
            {
                bool available = true;
                if (propertyAvailable)
                {
                    // For example, with inactiveProperty "Status" and inactiveValue 0, a row whose
                    // Status is 0 becomes inactive. Equals(object, object) also compares runtime
                    // types, so a boxed long 0 does not match an int 0.
                    available = !Equals(inactiveValue, row[inactiveProperty]);
                }
                dropDownSource.Add(row[keyIndex], new ComplexValue(row[valueIndex], available));
            }
            return dropDownSource;
        }

        public static OpDropDownDataSource Create(System.Data.DataView dataView, int keyIndex, int valueIndex, string inactiveProperty, object inactiveValue)
        {
            var dropDownSource = new OpDropDownDataSource();
            bool propertyAvailable = !string.IsNullOrEmpty(inactiveProperty) && !inactiveValue.IsNullOrDBNull() &&
                                     (dataView.Table.Columns.Contains(inactiveProperty));
            // Enumerating a DataView yields only the rows that pass its filter, in its sort order.
            foreach (System.Data.DataRowView row in dataView)
            {
                bool available = true;
                if (propertyAvailable)
                {
                    available = !Equals(inactiveValue, row[inactiveProperty]);
                }
                dropDownSource.Add(row[keyIndex], new ComplexValue(row[valueIndex], available));
            }
            return dropDownSource;
        }
        
    }
}
