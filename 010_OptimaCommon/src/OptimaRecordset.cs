/*
 * Builds an in-memory ADO recordset with named, typed columns and fills it with rows, mainly of
 * integer ids. The constructors record the column names and types, then create and open the
 * recordset at once, so Add and Clear work straight away. Each Add overload appends one row and
 * commits it with Update. The range methods turn each usable item into a one-value row.
 */
using ADODB;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Optima.Common
{
	public class OptimaRecordset
	{
		private readonly Dictionary<string, DataTypeEnum> _fieldsInfo;

		private Recordset _createdRecordset;
		public Recordset CreatedRecordset
		{
			get { return _createdRecordset; }
			set { _createdRecordset = value; }
		}

		public OptimaRecordset()
		{
			// The default layout is a single integer column named Id, which Add(int) fills.
			_fieldsInfo = new Dictionary<string, DataTypeEnum>
			{
				{"Id", DataTypeEnum.adInteger}
			};
			SetFields();
		}

		private void SetFields()
		{
			CreatedRecordset = new RecordsetClass();
			foreach (KeyValuePair<string, DataTypeEnum> info in _fieldsInfo)
			{
				// Size 0 is passed for every column; the constructor taking sizes appends each
				// column with its given size instead.
				CreatedRecordset.Fields.Append(info.Key, info.Value, 0, FieldAttributeEnum.adFldUnspecified, null);
			}
			object misValue = Missing.Value;
			// Opened with no source or connection, so the recordset exists only in memory.
			CreatedRecordset.Open(misValue, misValue, CursorTypeEnum.adOpenUnspecified, LockTypeEnum.adLockUnspecified, 0);
		}

		public OptimaRecordset(Dictionary<string, DataTypeEnum> fieldsInfo)
		{
			_fieldsInfo = fieldsInfo;
			SetFields();
		}
		public OptimaRecordset(Dictionary<string, DataTypeEnumWithSize> fieldsInfo)
		{
			_fieldsInfo = new Dictionary<string, DataTypeEnum>();
			foreach (KeyValuePair<string, DataTypeEnumWithSize> info in fieldsInfo)
			{
				_fieldsInfo.Add(info.Key, info.Value.DataType);
			}

			SetFormFields(fieldsInfo);
		}

		private void SetFormFields(Dictionary<string, DataTypeEnumWithSize> fieldsInfo)
		{
			CreatedRecordset = new RecordsetClass();
			foreach (KeyValuePair<string, DataTypeEnumWithSize> info in fieldsInfo)
			{
				CreatedRecordset.Fields.Append(info.Key, info.Value.DataType, info.Value.Size, FieldAttributeEnum.adFldUnspecified, null);
			}
			object misValue = Missing.Value;
			CreatedRecordset.Open(misValue, misValue, CursorTypeEnum.adOpenUnspecified, LockTypeEnum.adLockUnspecified, 0);
		}

		public void Add(int id)
		{
			Add("Id", id);
		}

		public void Add(string columnName, int id)
		{
			object misValue = Missing.Value;
			CreatedRecordset.AddNew(misValue, misValue);
			CreatedRecordset.Fields[columnName].Value = id;
			CreatedRecordset.Update(misValue, misValue);
		}

		public void Add(object[] value)
		{
			object misValue = Missing.Value;
			CreatedRecordset.AddNew(misValue, misValue);

			// Values map to columns by position, in the order the field dictionary enumerates its
			// keys. Values beyond the column count are dropped, and missing ones leave their
			// columns unset.
			for (int i = 0; i < value.Length; i++)
				if (i < _fieldsInfo.Keys.Count)
					CreatedRecordset.Fields[_fieldsInfo.Keys.ElementAt(i)].Value = value[i];
			CreatedRecordset.Update(misValue, misValue);
		}

		public void Add(object[] keys, object[] values)
		{
			object misValue = Missing.Value;
			// Mismatched inputs add nothing: 3 keys with 2 values, or more keys than columns,
			// leave the recordset unchanged without an error.
			if (keys.Length <= _fieldsInfo.Keys.Count && keys.Length == values.Length)
			{
				CreatedRecordset.AddNew(misValue, misValue);
				{
					for (int i = 0; i < keys.Length; i++)
						CreatedRecordset.Fields[keys[i]].Value = values[i];
					CreatedRecordset.Update(misValue, misValue);
				}
			}
		}

		public void Clear()
		{
			if (CreatedRecordset == null)
				return;
			// An empty recordset has both BOF and EOF set, so there is nothing to delete.
			if (CreatedRecordset.BOF && CreatedRecordset.EOF)
				return;
			if (CreatedRecordset.Properties.Count == 0)
				return;

			CreatedRecordset.MoveFirst();
			while (!CreatedRecordset.EOF)
			{
				CreatedRecordset.Delete(AffectEnum.adAffectCurrent);
				CreatedRecordset.MoveNext();
			}
		}

		public void AddRangeOf<T>(System.Collections.IEnumerable zaznaczone)
		{
			// Null items are skipped; every other item becomes a row whose first column holds it.
			foreach (var item in zaznaczone.Cast<object>().Where(item => item != null))
			{
				Add(new[] { item });
			}
		}

		public void AddRangeOfId(object[] zaznaczone, string sourceColumnName)
		{
			foreach (var item in zaznaczone)
			{
				if (item == null)
					continue;

				// -1 marks "no id", so an item whose resolved id is below 0 adds no row.
				var id = -1;

				// An int is used as is; a DataRow or DataRowView is read by column name, and any
				// other object by property name.
				if (item is int)
					id = (int)item;
				else if (item is DataRow)
					id = (item as DataRow).GetIntOrDefault(sourceColumnName);
				else if (item is DataRowView)
					id = (item as DataRowView).Row.GetIntOrDefault(sourceColumnName);
				else
					id = (int)item.GetProperty(sourceColumnName);

				if (id > -1)
				{
					Add(new object[] { id });
				}
			}
		}
	}
}
