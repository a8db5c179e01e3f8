// Stands in for Microsoft ActiveX Data Objects (ADODB): a recordset's Fields and Field, and the Properties collection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ADODB
{
    public class Fields : IEnumerable
    {
        private readonly _Recordset _owner;

        internal Fields(_Recordset owner)
        {
            _owner = owner;
        }

        private List<FieldDef> Defs
        {
            get { return _owner._set?.Defs ?? new List<FieldDef>(); }
        }

        public int Count
        {
            get { return Defs.Count; }
        }

        /// <summary>A field by name (case-insensitive, the first of that name) or by ordinal.</summary>
        public Field this[object Index]
        {
            get { return new Field(_owner, Def(Index)); }
        }

        internal FieldDef Def(object index)
        {
            List<FieldDef> defs = Defs;
            FieldDef def;
            if (index is string name)
                def = defs.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
            else
            {
                int ordinal = index is IConvertible ? Convert.ToInt32(index) : -1;
                def = ordinal >= 0 && ordinal < defs.Count ? defs[ordinal] : null;
            }
            if (def == null) throw Ado.Error(Ado.ErrItemNotFound);
            return def;
        }

        /// <summary>Adds a field to a recordset that is built in memory (before it is opened without a source).</summary>
        public void Append(string Name, DataTypeEnum Type, int DefinedSize = 0, FieldAttributeEnum Attrib = FieldAttributeEnum.adFldUnspecified, object FieldValue = null)
        {
            if (_owner.State != (int)ObjectStateEnum.adStateClosed) throw Ado.Error(Ado.ErrNotAllowed);
            if (_owner._set == null || _owner._set.Select != null) _owner._set = new Rowset();
            var def = new FieldDef
            {
                Name = Name ?? string.Empty,
                Type = Type,
                DefinedSize = DefinedSize,
                Attributes = Attrib == FieldAttributeEnum.adFldUnspecified ? (int)FieldAttributeEnum.adFldUpdatable : (int)Attrib
            };
            _owner._set.AddField(def, Ado.ToClrType(Type));
        }

        public IEnumerator GetEnumerator()
        {
            return Defs.Select(def => new Field(_owner, def)).ToList().GetEnumerator();
        }
    }

    public class Field
    {
        private readonly _Recordset _owner;
        private readonly FieldDef _def;

        internal Field(_Recordset owner, FieldDef def)
        {
            _owner = owner;
            _def = def;
        }

        public string Name
        {
            get { return _def.Name; }
        }

        public DataTypeEnum Type
        {
            get { return _def.Type; }
        }

        public int DefinedSize
        {
            get { return _def.DefinedSize; }
        }

        /// <summary>FieldAttributeEnum flags.</summary>
        public int Attributes
        {
            get { return _def.Attributes; }
        }

        public byte Precision
        {
            get { return _def.Precision; }
        }

        public byte NumericScale
        {
            get { return _def.NumericScale; }
        }

        /// <summary>The value in the current record (DBNull for NULL); setting it starts an edit that Update saves.</summary>
        public object Value
        {
            get { return _owner.GetValue(_def); }
            set { _owner.SetValue(_def, value); }
        }
    }

    public class Properties : IEnumerable
    {
        private readonly List<Property> _items;

        internal Properties(params Property[] items)
        {
            _items = items.ToList();
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Property this[object Index]
        {
            get
            {
                Property property = Index is string name
                    ? _items.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                    : Index is IConvertible && Convert.ToInt32(Index) >= 0 && Convert.ToInt32(Index) < _items.Count ? _items[Convert.ToInt32(Index)] : null;
                if (property == null) throw Ado.Error(Ado.ErrItemNotFound);
                return property;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class Property
    {
        internal Property(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; set; }
    }
}
