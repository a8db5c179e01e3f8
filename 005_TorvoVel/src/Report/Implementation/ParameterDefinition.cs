/*
 * Describes one report parameter: its name, data type, comparison logic, whether it is required
 * and its SQL column. Only the DataTypeId and LogicId setters report changes to the base object
 * through SetEntityState. Id, Name, IsRequired and SqlColumn only store the value. The enum views
 * DataType and LogicType read and write through those two tracked properties.
 */
using System.Runtime.Serialization;
using TorvoVel.Enums;
using TorvoVel.Main.Implementation;

namespace TorvoVel.Report.Implementation;

public class ParameterDefinition : WelbelioBusinessObject, IParameterDefinition
{
    private int _id;
    private string _name;
    private int _dataTypeId;
    private int? _logicId;
    private bool? _isRequired;
    /// <summary>
    /// OptionalField lets serialized data written without this field still deserialize, leaving the
    /// column name null.
    /// </summary>
    [OptionalField]
    private string _sqlColumn;

    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }
    
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
    
    public int DataTypeId
    {
        get { return _dataTypeId; }
        set
        {
            // Assigning the current value returns early, so the object is marked Modified only on
            // a real change.
            if (_dataTypeId == value) return;

            _dataTypeId = value;

            SetEntityState(EntityStateType.Modified, "DataTypeId");
        }
    }

    public int? LogicId
    {
        get { return _logicId; }
        set
        {
            // Nullable comparison treats null == null as equal, so clearing an already empty
            // LogicId does not mark the object Modified.
            if (_logicId == value) return;

            _logicId = value;

            SetEntityState(EntityStateType.Modified, "LogicId");
        }
    }

    public bool? IsRequired
    {
        get { return _isRequired; }
        set { _isRequired = value; }
    }

    public string SqlColumn
    {
        get { return _sqlColumn; }
        set { _sqlColumn = value; }
    }

    public ParameterDataType DataType
    {
        // A plain cast with no range check, so a DataTypeId not defined in ParameterDataType comes
        // back as an unnamed enum value.
        get => (ParameterDataType)DataTypeId;
        // Writes through DataTypeId, so the change check and Modified tracking there also apply to
        // enum assignments.
        set => DataTypeId = (int)value;
    }

    public ParameterLogicType? LogicType
    {
        get => (ParameterLogicType?)LogicId;
        set => LogicId = (int?)value;
    }

    /// <summary>
    /// Reports true for the four logic types that take a set of values: In, NotIn, BitwiseEqual and
    /// BitwiseNot. A null LogicType matches none of the comparisons, so a parameter without logic
    /// returns false.
    /// </summary>
    public bool IsMultiselect()
    {
        return LogicType == ParameterLogicType.In || LogicType == ParameterLogicType.NotIn ||
               LogicType == ParameterLogicType.BitwiseEqual ||
               LogicType == ParameterLogicType.BitwiseNot;
    }
}
