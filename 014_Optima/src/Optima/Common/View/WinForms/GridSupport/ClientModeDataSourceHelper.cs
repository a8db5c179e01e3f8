/*
 * Finds an item's position in a grid list source, giving -1 for a null or empty list or a null
 * item. A DataRow is matched to a DataRowView entry by collection index and bookmark; any other
 * item is matched with Equals.
 */
using System;
using System.Collections;
using System.Data;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.GridSupport {
    public class ClientModeDataSourceHelper {

        public static int GetDataSourceIndex(object item, IList listSource) {

            var row = item as DataRow;

            var dsIndex = -1;

            if(listSource == null || listSource.Count == 0 || item == null) {
                return dsIndex;
            }

            if(row != null) {
                var rowDatasourceIndex = row.GetCollectionIndex();
                var bookmark = row.GetBookmark();

                // Only the first entry's type is checked, so a DataRow item stays at -1 unless
                // that entry is a DataRowView.
                if(listSource[0] is DataRowView) {
                    dsIndex = listSource.IndexOf((DataRowView rowView) =>
                        rowView.GetCollectionIndex() == rowDatasourceIndex && Equals(rowView.GetBookmark(), bookmark));

                }
            } else {
                dsIndex = listSource.IndexOf<object>(o => o.Equals(item));
            }

            return dsIndex;
        }
    }
}
