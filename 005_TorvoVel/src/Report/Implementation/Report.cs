/*
 * Describes one report definition: its name, plot type, heatmap data type, permissions, SQL query,
 * default and refresh rate. Every setter except Id compares with the stored value and calls
 * SetEntityState with a property name only when the value changes. The enum properties Type and
 * HeatmapDataType share backing fields with TypeId and HeatmapDataTypeId. They report the change
 * under their own names, so one stored change is reported as "Type" or as "TypeId" depending on
 * which setter made it.
 */
using System.Runtime.Serialization;
using TorvoVel.Enums;
using TorvoVel.Main.Implementation;

namespace TorvoVel.Report.Implementation;

public class Report : WelbelioBusinessObject, IReport
{
    private int _id;
    private string _name;
    private int? _permissions;
    private string _sqlQuery;
    private int _typeId;
    /// <summary>
    /// OptionalField lets data serialized without these fields still deserialize; the heatmap type
    /// then reads as 0 and the two nullable values as null.
    /// </summary>
    [OptionalField]
    private int _heatmapDataTypeId;
    [OptionalField]
    private int? _defaultId;
    [OptionalField]
    private int? _refreshRateInSec;

    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }
    
    public string Name
    {
        get { return _name; }
        set
        {
            // String equality compares content, so assigning equal text held in a different
            // instance is still a no-op.
            if (_name == value) return;

            _name = value;

            SetEntityState(EntityStateType.Modified, "Name");
        }
    }
    
    public int TypeId
    {
        get { return _typeId; }
        set
        {
            if (_typeId == value) return;

            _typeId = value;

            SetEntityState(EntityStateType.Modified, "TypeId");
        }
    }
    
    public int HeatmapDataTypeId
    {
        get { return _heatmapDataTypeId; }
        set
        {
            if (_heatmapDataTypeId == value) return;

            _heatmapDataTypeId = value;

            SetEntityState(EntityStateType.Modified, "HeatmapDataTypeId");
        }
    }

    public PlotType Type
    {
        get => (PlotType)TypeId;
        set
        {
            // Compares against the backing field and writes it directly instead of going through
            // TypeId. Example: if TypeId is 2 and Type is set to the enum value 2, it returns
            // without marking anything.
            if (_typeId == (int)value) return;

            _typeId = (int)value;

            // The change is reported as "Type", not "TypeId", even though the same field changed.
            SetEntityState(EntityStateType.Modified, nameof(Type));
        }
    }
    
    public HeatmapDataType HeatmapDataType
    {
        // An unchecked cast: an id outside HeatmapDataType's defined values still converts.
        get => (HeatmapDataType)HeatmapDataTypeId;
        set
        {
            // Follows the same pattern as Type: it bypasses the HeatmapDataTypeId setter and
            // reports under "HeatmapDataType".
            if (_heatmapDataTypeId == (int)value) return;

            _heatmapDataTypeId = (int)value;

            SetEntityState(EntityStateType.Modified, nameof(HeatmapDataType));
        }
    }

    public int? Permissions
    {
        get { return _permissions; }
        set
        {
            if (_permissions == value) return;

            _permissions = value;

            SetEntityState(EntityStateType.Modified, "Permissions");
        }
    }
    
    public string SqlQuery
    {
        get { return _sqlQuery; }
        set
        {
            if (_sqlQuery == value) return;

            _sqlQuery = value;

            SetEntityState(EntityStateType.Modified, "SqlQuery");
        }
    }

    public int? DefaultId
    {
        get { return _defaultId; }
        set
        {
            if (_defaultId == value) return;

            _defaultId = value;

            SetEntityState(EntityStateType.Modified, "DefaultId");
        }
    }

    public int? RefreshRateInSec
    {
        get { return _refreshRateInSec; }
        set
        {
            if (_refreshRateInSec == value) return;

            _refreshRateInSec = value;

            SetEntityState(EntityStateType.Modified, nameof(RefreshRateInSec));
        }
    }
}
