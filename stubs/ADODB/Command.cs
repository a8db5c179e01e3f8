// Stands in for Microsoft ActiveX Data Objects (ADODB): the Command with its Parameters, run through a System.Data command.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace ADODB
{
    public abstract class _Command
    {
        private Parameters _parameters;

        public Connection ActiveConnection { get; set; }

        public string CommandText { get; set; } = string.Empty;

        public CommandTypeEnum CommandType { get; set; } = CommandTypeEnum.adCmdUnknown;

        public int CommandTimeout { get; set; } = 30;

        public Parameters Parameters
        {
            get { return _parameters ?? (_parameters = new Parameters()); }
        }

        public Parameter CreateParameter(string Name = "", DataTypeEnum Type = DataTypeEnum.adEmpty,
            ParameterDirectionEnum Direction = ParameterDirectionEnum.adParamInput, int Size = 0, object Value = null)
        {
            return new Parameter { Name = Name, Type = Type, Direction = Direction, Size = Size, Value = Value };
        }

        /// <summary>
        /// Runs the command; Parameters, when given, is an array of values for the parameters in order. Rows come back as a
        /// read-only recordset, output parameters in the Parameters collection.
        /// </summary>
        public Recordset Execute(out object RecordsAffected, ref object Parameters, int Options = -1)
        {
            if (Parameters is Array values)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    if (i == this.Parameters.Count)
                        this.Parameters.Append(CreateParameter("", DataTypeEnum.adEmpty, ParameterDirectionEnum.adParamInput, 0, null));
                    this.Parameters[i].Value = values.GetValue(i);
                }
            }
            DbCommand command = CreateCommand(Options);
            var recordset = new Recordset();
            // The recordset that Execute returns is a static, read-only client cursor with every
            // row already read. ADO's default here is a forward-only server cursor.
            recordset.Connect(ActiveConnection, this);
            int affected;
            if (Options != -1 && (Options & (int)ExecuteOptionEnum.adExecuteNoRecords) != 0)
                affected = Ado.Run(() => command.ExecuteNonQuery());
            else
                recordset.Load(command, out affected);
            RecordsAffected = affected;
            foreach (DbParameter parameter in command.Parameters)
            {
                if (parameter.Direction != ParameterDirection.Input)
                    this.Parameters[command.Parameters.IndexOf(parameter)].Value = parameter.Value;
            }
            return recordset;
        }

        internal DbCommand CreateCommand(int options)
        {
            int type = options == -1 ? 0 : options & 0x30F;
            if (type == 0) type = (int)CommandType;
            return Ado.CreateCommand(ActiveConnection, CommandText, type, Parameters.Items, CommandTimeout);
        }
    }

    public class Command : _Command
    {
    }

    public class CommandClass : Command
    {
    }

    public class Parameters : IEnumerable
    {
        internal readonly List<Parameter> Items = new List<Parameter>();

        public int Count
        {
            get { return Items.Count; }
        }

        public Parameter this[object Index]
        {
            get
            {
                Parameter parameter = Index is string name
                    ? Items.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                    : Index is IConvertible && Convert.ToInt32(Index) >= 0 && Convert.ToInt32(Index) < Items.Count ? Items[Convert.ToInt32(Index)] : null;
                if (parameter == null) throw Ado.Error(Ado.ErrItemNotFound);
                return parameter;
            }
        }

        public void Append(object Object)
        {
            // Append takes any Parameter as it is, with no checks. ADO raises an error on Append
            // when a variable-length type has no Size.
            Items.Add((Parameter)Object);
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public class Parameter
    {
        public string Name { get; set; } = string.Empty;

        public DataTypeEnum Type { get; set; }

        public ParameterDirectionEnum Direction { get; set; } = ParameterDirectionEnum.adParamInput;

        public int Size { get; set; }

        public object Value { get; set; }
    }
}
