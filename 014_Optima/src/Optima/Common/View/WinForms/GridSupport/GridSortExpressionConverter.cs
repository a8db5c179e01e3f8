/*
 * Turns DevExpress sort and group descriptors into arrays of SQL ordering terms. Server-mode
 * descriptors are rendered through DevExFilterConverter, and order-by terms get " DESC" appended
 * for descending entries, while group-by terms carry no direction. A null input or a zero count
 * yields an empty array rather than null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Data.Helpers;
using DevExpress.Data.Filtering.Helpers;

namespace Optima.Common.View.WinForms.GridSupport {
	[Localizable(false)]
    public static class GridSortExpressionConverter {
        public static string[] GetOrderByClause(ICollection<ServerModeOrderDescriptor[]> sortInfo) {
            return sortInfo == null ? new string[0] : GetOrderByClause(sortInfo, sortInfo.Count);
        }

        /// <summary>
        /// Only the first count descriptor groups, in the collection's enumeration order, are used;
        /// a count larger than the collection is clamped. Example: groups [A], [B desc], [C] with
        /// count 2 give two terms, the second ending in " DESC"; C is left out.
        /// </summary>
        public static string[] GetOrderByClause(ICollection<ServerModeOrderDescriptor[]> sortInfo, int count) {
            if (sortInfo == null || count == 0) {
                return new string[0];
            }
            if (count > sortInfo.Count) {
                count = sortInfo.Count;
            }

            var orderList = new List<string>();
            for(int i = 0; i < count; i++) {
                // ElementAt walks the collection from its start for each index.
                var descriptorList = sortInfo.ElementAt<ServerModeOrderDescriptor[]>(i);
                foreach(var item in descriptorList) {
                    var orderByExpression = GetOrderByExpression(item);
                    if(item.IsDesc) {
                        orderByExpression += " DESC";
                    }
                    orderList.Add(orderByExpression);
                }
            }

            return orderList.ToArray();
        }

        /// <summary>
        /// Same walk and clamping as GetOrderByClause, but the terms get no " DESC" suffix.
        /// </summary>
        public static string[] GetGroupByClause(ICollection<ServerModeOrderDescriptor[]> sortInfo, int groupCount) {
            if(sortInfo == null || groupCount == 0) {
                return new string[0];
            }
            if(groupCount > sortInfo.Count) {
                groupCount = sortInfo.Count;
            }

            var orderList = new List<string>();
            for(int i = 0; i < groupCount; i++) {
                var descriptorList = sortInfo.ElementAt<ServerModeOrderDescriptor[]>(i);
                foreach(var item in descriptorList) {
                    orderList.Add(GetOrderByExpression(item));
                }
            }

            return orderList.ToArray();
        }

        public static string[] GetOrderByClause(DataColumnSortInfo[] sortInfo) {
            if(sortInfo == null) {
                return new string[0];
            }

            var orderList = new List<string>();
            foreach(var info in sortInfo) {
                // The column's property descriptor name is used directly as the term, without the
                // filter converter.
                var orderByField = info.ColumnInfo.PropertyDescriptor.Name;
                if(info.SortOrder == ColumnSortOrder.Descending) {
                    orderByField += " DESC";
                }
                orderList.Add(orderByField);
            }
            return orderList.ToArray();
        }

        private static string GetOrderByExpression(ServerModeOrderDescriptor descriptor) {
            // A null descriptor or a null sort expression renders as an empty string, which the
            // callers still add to their result.
            if(descriptor == null || Equals(descriptor.SortExpression, null))
                return string.Empty;
            // No field types are passed, so the expression is converted without type information.
            return DevExFilterConverter.GetWhereClauseWithFieldTypes(descriptor.SortExpression, null);
        }
    }
}
