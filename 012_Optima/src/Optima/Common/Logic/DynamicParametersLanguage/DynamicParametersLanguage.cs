/*
 * Provides COM-visible value holders for dynamic parameters, and lookup callers that turn a code
 * or ID into a matching code/ID pair. ParametrDyn and ZmiennaDyn only store values. CallView and
 * CallLookupList hand their UI work to an ICallManager, which must be attached through
 * AttatchManager before ActionShowView or ActionSelectItem runs. CallLookupList resolves the pair
 * with SQL built from m_TableName, m_CodeField and m_IDField, optionally narrowed by
 * m_MandatoryFilter, and reads the configuration database when UseConfigDatabase is set.
 * CallLookupCOM replaces the SQL path with a COM object created from a ProgID, which resolves and
 * selects items itself.
 */
namespace Optima.Common.Logic.DynamicParametersLanguage
{
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;

using Optima.Common.Logic.Properties;

/// <summary>
/// Stores one dynamic parameter's settings as given, with no validation; Min, Max and Step are kept
/// whatever their Set flags hold. ClassInterfaceType.None with ComDefaultInterface means COM
/// clients reach it only through IParametrDyn.
/// </summary>
[ClassInterface(ClassInterfaceType.None), ProgId("CDN.ParametrDyn"), Guid("1078704A-3066-4a09-BB4D-9F5B39710D80"), ComVisible(true), ComDefaultInterface(typeof(IParametrDyn))]
public class ParametrDyn : IParametrDyn
{
    private string m_Typ;
    private string m_Nazwa;
    private string m_Prompt;
    private string m_Format;
    private string m_Wartosc;
    private int m_WartoscLookupID;
    private string m_WartoscLookupKod;
    private string m_LookupProc;
    private string m_LookupProcPar;
    private int m_Hide;
    private int m_Disable;
    private int m_Upper;
    private int m_MinSet;
    private double m_Min;
    private int m_MaxSet;
    private double m_Max;
    private int m_StepSet;
    private double m_Step;
    private string m_Msg;
    private string m_Tip;

    public String Typ
    {
        get { return m_Typ; }
        set { m_Typ = value; }
    }
    public String Nazwa
    {
        get { return m_Nazwa; }
        set { m_Nazwa = value; }
    }
    public String Prompt
    {
        get { return m_Prompt; }
        set { m_Prompt = value; }
    }
    public String Format
    {
        get { return m_Format; }
        set { m_Format = value; }
    }
    public String Wartosc
    {
        get { return m_Wartosc; }
        set { m_Wartosc = value; }
    }
    public int WartoscLookupID
    {
        get { return m_WartoscLookupID; }
        set { m_WartoscLookupID = value; }
    }
    public String WartoscLookupKod
    {
        get { return m_WartoscLookupKod; }
        set { m_WartoscLookupKod = value; }
    }
    public String LookupProc
    {
        get { return m_LookupProc; }
        set { m_LookupProc = value; }
    }
    public String LookupProcPar
    {
        get { return m_LookupProcPar; }
        set { m_LookupProcPar = value; }
    }
    public int Hide
    {
        get { return m_Hide; }
        set { m_Hide = value; }
    }
    public int Disable
    {
        get { return m_Disable; }
        set { m_Disable = value; }
    }
    public int Upper
    {
        get { return m_Upper; }
        set { m_Upper = value; }
    }
    public int MinSet
    {
        get { return m_MinSet; }
        set { m_MinSet = value; }
    }
    public double Min
    {
        get { return m_Min; }
        set { m_Min = value; }
    }
    public int MaxSet
    {
        get { return m_MaxSet; }
        set { m_MaxSet = value; }
    }
    public double Max
    {
        get { return m_Max; }
        set { m_Max = value; }
    }
    public int StepSet
    {
        get { return m_StepSet; }
        set { m_StepSet = value; }
    }
    public double Step
    {
        get { return m_Step; }
        set { m_Step = value; }
    }
    public String Msg
    {
        get { return m_Msg; }
        set { m_Msg = value; }
    }
    public String Tip
    {
        get { return m_Tip; }
        set { m_Tip = value; }
    }
}

#region "ParametryLookup"

/// <summary>
/// Name/value pair exposed to COM only through IZmiennaDyn, with no checking of either value.
/// </summary>
[ClassInterface(ClassInterfaceType.None), ProgId("CDN.ZmiennaDyn"), Guid("3FB8A0D2-B3B1-4066-970F-00FCD4DFC208"), ComVisible(true), ComDefaultInterface(typeof(IZmiennaDyn))]
public class ZmiennaDyn : IZmiennaDyn
{
    private string m_Nazwa;
    private string m_Wartosc;

    public String Nazwa
    {
        get { return m_Nazwa; }
        set { m_Nazwa = value; }
    }
    public String Wartosc
    {
        get { return m_Wartosc; }
        set { m_Wartosc = value; }
    }
}

/// <summary>
/// Carries three string parameters and passes itself to an attached ICallManager to show a view.
/// </summary>
public class CallView
{
    private string m_Param1;
    private string m_Param2;
    private string m_Param3;
    /// <summary>
    /// Stays null until AttatchManager is called.
    /// </summary>
    private ICallManager manager;

    public CallView()
    {
        m_Param1 = String.Empty;
        m_Param2 = String.Empty;
        m_Param3 = String.Empty;
    }

    /// <summary>
    /// The empty-string defaults are overwritten at once, so null arguments leave the parameters
    /// null.
    /// </summary>
    public CallView(string param1, string param2, string param3)
    {
        m_Param1 = String.Empty;
        m_Param2 = String.Empty;
        m_Param3 = String.Empty;

        m_Param1 = param1;
        m_Param2 = param2;
        m_Param3 = param3;
    }

    public string Param1
    {
        get { return m_Param1; }
        set { m_Param1 = value; }
    }

    public string Param2
    {
        get { return m_Param2; }
        set { m_Param2 = value; }
    }

    public string Param3
    {
        get { return m_Param3; }
        set { m_Param3 = value; }
    }

    public virtual void ActionShowView()
    {
        // Throws NullReferenceException if no manager has been attached.
        manager.CallView(this);
    }

    public void AttatchManager(ICallManager manager)
    {
        this.manager = manager;
    }
}


/// <summary>
/// Holds the resolved Code and ID of one lookup. The manager is not serialized, so a deserialized
/// instance needs AttatchManager again before selecting.
/// </summary>
[Serializable]
public class CallLookupList
{
    protected string m_Code;
    protected int m_ID;

    /// <summary>
    /// GetSelectedItemFields reads these keys; within this class they are set only through the
    /// protected setter.
    /// </summary>
    private object[] m_SelectedItemKeys;
    private DataRow[] m_SelectedItems;

    /// <summary>
    /// Passed to every SqlUtils call, choosing which database the lookup queries run against.
    /// </summary>
    protected bool m_useConfigDatabase;

    /// <summary>
    /// Defines the Table from which the lookup list will be built
    /// </summary>
    [Localizable(false)]
    protected string m_TableName;
    /// <summary>
    /// Defines the column of the m_Table, which contans the "code" to be showed as the first column of the lookup
    /// </summary>
    [Localizable(false)]
    protected string m_CodeField;
    /// <summary>
    /// Defines the column of the m_Table, which contans the "id" to be showed as the second column of the lookup
    /// </summary>
    [Localizable(false)]
    protected string m_IDField;
    /// <summary>
    /// Mandatory filter used in Lookup
    /// </summary>
    [Localizable(false)]
    protected string m_MandatoryFilter;

    string m_Param1;
    string m_Param2;
    string m_Param3;
    [NonSerialized]
    private ICallManager manager;

    /// <summary>
    /// ActionSelectItem reads this after the manager's lookup to decide its result.
    /// </summary>
    private bool m_LookupCanceled;

    public CallLookupList()
    {
        m_Code = String.Empty;
        m_TableName = String.Empty;
        m_CodeField = String.Empty;
        m_IDField = String.Empty;
        m_MandatoryFilter = String.Empty;

        m_Param1 = String.Empty;
        m_Param2 = String.Empty;
        m_Param3 = String.Empty;
    }

    /// <summary>
    /// The parameter names shadow the fields, hence the explicit this.
    /// </summary>
    public CallLookupList(string m_Param1, string m_Param2, string m_Param3)
    {
        m_Code = String.Empty;
        m_TableName = String.Empty;
        m_CodeField = String.Empty;
        m_IDField = String.Empty;
        m_MandatoryFilter = String.Empty;

        this.m_Param1 = String.Empty;
        this.m_Param2 = String.Empty;
        this.m_Param3 = String.Empty;

        this.m_Param1 = m_Param1;
        this.m_Param2 = m_Param2;
        this.m_Param3 = m_Param3;
    }

    public string Code
    {
        get { return m_Code; }
        protected set { m_Code = value; }
    }

    public int ID
    {
        get { return m_ID; }
        protected set { m_ID = value; }
    }

    public object[] SelectedItemKeys
    {
        get { return m_SelectedItemKeys; }
        protected set { m_SelectedItemKeys = value; }
    }

    public DataRow[] SelectedItems
    {
        get { return m_SelectedItems; }
        protected set { m_SelectedItems = value; }
    }

    public string TableName
    {
        get { return m_TableName; }
        set { m_TableName = value; }
    }

    public string CodeField
    {
        get { return m_CodeField; }
        set { m_CodeField = value; }
    }

    public string IDField
    {
        get { return m_IDField; }
        set { m_IDField = value; }
    }

    public string Param1
    {
        get { return m_Param1; }
        set { m_Param1 = value; }
    }

    public string Param2
    {
        get { return m_Param2; }
        set { m_Param2 = value; }
    }

    public string Param3
    {
        get { return m_Param3; }
        set { m_Param3 = value; }
    }

    public bool UseConfigDatabase
    {
        set { m_useConfigDatabase = value;  }
        get { return m_useConfigDatabase; }
    }

    protected bool LookupCanceled
    {
        get { return m_LookupCanceled; }
        set { m_LookupCanceled = value; }
    }

    public void AttatchManager(ICallManager manager)
    {
        this.manager = manager;

        // The manager is initialised with this object as soon as it is attached.
        manager.Init(this);
    }

    /// <summary>
    /// Empty hook for subclasses; the base class ignores the parameters.
    /// </summary>
    public virtual void Init(params string[] paramList)
    {
    }

    [Localizable(false)]
    public virtual bool ActionInit(string code, int id)
    {
        // Without table, ID column and code column configured, no query is built and the result is
        // false.
        if (String.IsNullOrEmpty(m_TableName) || String.IsNullOrEmpty(m_IDField) || String.IsNullOrEmpty(m_CodeField)) return false;

        Optima.Common.DataAccess.Querying.SqlUtils sqlUtils = OptimaContext.Instance.Data.SqlUtils;
        string _code = String.IsNullOrEmpty(code) ? String.Empty : code;
        // Single quotes in the code are doubled so it stays inside one SQL string literal.
        string sqlQuery = "SELECT IsNull(" + m_IDField + ", 0) FROM cdn." + m_TableName + " WHERE " + m_CodeField + " = '" + _code.Replace("'", "''") + "'";

        if (!String.IsNullOrEmpty(m_MandatoryFilter))
            sqlQuery += " AND " + m_MandatoryFilter;

        // The IF EXISTS wrapper returns 0 instead of no row, so the int cast always has a value to
        // convert.
        int id_ = (int)sqlUtils.GetSqlScalar("IF EXISTS (" + sqlQuery + ") " + sqlQuery + " ELSE SELECT 0", this.m_useConfigDatabase);
        if (id_ > 0)
        {
            // Keeps the code as passed, not the database's spelling of it.
            m_Code = code;
            this.ID = id_;
            return true;
        }
        else
        {
            // Fallback: look the row up by id; an int needs no quoting.
            sqlQuery = "SELECT IsNull(" + m_CodeField + ", '') FROM cdn." + m_TableName + " WHERE " + m_IDField + " = " + id.ToString();

            if (!String.IsNullOrEmpty(m_MandatoryFilter))
                sqlQuery += " AND " + m_MandatoryFilter;

            string code_ = (string) sqlUtils.GetSqlScalar("IF EXISTS (" + sqlQuery + ") " + sqlQuery + " ELSE SELECT ''", m_useConfigDatabase);
            // Example: code "X" is unknown and id 7 exists with code "K7", so Code becomes "K7"
            // and ID 7. If neither matches, false is returned and Code and ID are left unchanged.
            if (code_.Length > 0)
            {
                m_Code = code_;
                this.ID = id;
                return true;
            }
        }

        return false;
    }

    [Localizable(false)]
    public virtual String GetSelectedItemFields(String fieldNames)
    {
        // Splits on commas and spaces, dropping empty entries, so "A, B" gives two names; the
        // values are joined back with commas.
        return String.Join(",", GetSelectedItemFields(fieldNames.Split(new char[]{',',' '}, StringSplitOptions.RemoveEmptyEntries)));
    }

    [Localizable(false)]
    public String[] GetSelectedItemFields(String[] fieldNames)
    {
        System.Collections.Generic.List<String> result = new System.Collections.Generic.List<String>(fieldNames.Length);
        Optima.Common.DataAccess.Querying.SqlUtils sqlUtils = OptimaContext.Instance.Data.SqlUtils;
            
        object[] _selectedIds = SelectedItemKeys;
        string MandatoryFilter = string.Empty;
        if (!String.IsNullOrEmpty(m_MandatoryFilter))
            MandatoryFilter = " AND " + m_MandatoryFilter;

        // Field names are bracket-quoted, and the selected keys are joined as they stand into the
        // IN list, so keys 3 and 5 give "IN (3,5)".
        DataTable values = sqlUtils.GetSqlDataTable(String.Format("SELECT {0} FROM cdn.{1} WHERE {2} IN ({3}) {4}", new object[] {String.Join(", ", Array.ConvertAll(fieldNames, QuoteIdentifier)), m_TableName, m_IDField, String.Join(",", _selectedIds), MandatoryFilter }), m_useConfigDatabase);

        // With no rows, one empty string per field name keeps the result the same length as
        // fieldNames.
        if (values.Rows.Count == 0)
            foreach (String item in fieldNames)
                result.Add(String.Empty);
        else
		{
            // Values go row by row, field by field: two rows with fields A and B give A1, B1, A2,
            // B2.
            for (int i = 0; i < values.Rows.Count; i++)
            {
                DataRow _row = values.Rows[i];
                foreach (String item in fieldNames)
                    result.Add(_row[item].ToString());
            }
		}

        return result.ToArray();
    }

    [Localizable(false)]
    private static string QuoteIdentifier(string name)
    {
        // Closing brackets are doubled: "a]b" becomes "[a]]b]", and null becomes "[]".
        return "[" + (name ?? String.Empty).Replace("]", "]]") + "]";
    }

    public virtual bool ActionSelectItem(string code, int id)
    {
        // Returns false without involving the manager when CanPerformLookup refuses.
        if (!this.CanPerformLookup()) return false;
        
        manager.PerformLookup(this);

        // Maps m_ID back to its code after the lookup, so Code follows whatever ID holds at that
        // point.
        if (!String.IsNullOrEmpty(m_TableName))
            m_Code = ID2Code(m_ID);

        // The result is true unless LookupCanceled was set.
        return !LookupCanceled;
    }

    /// <summary>
    /// Virtual so subclasses can allow lookups without the three table settings.
    /// </summary>
    protected virtual bool CanPerformLookup()
    {
        return !(String.IsNullOrEmpty(m_TableName) || String.IsNullOrEmpty(m_IDField) || String.IsNullOrEmpty(m_CodeField));
    }

    [Localizable(false)]
    public virtual bool ActionAcceptCode(string code)
    {
        if (String.IsNullOrEmpty(m_TableName) || String.IsNullOrEmpty(m_IDField) || String.IsNullOrEmpty(m_CodeField)) return false;

        Optima.Common.DataAccess.Querying.SqlUtils sqlUtils = OptimaContext.Instance.Data.SqlUtils;
        // A null code is treated as empty, and quotes are doubled as in ActionInit.
        string sqlQuery = "SELECT IsNull(" + m_IDField + ", 0) FROM cdn." + m_TableName + " WHERE " + m_CodeField + " = '" + (code ?? String.Empty).Replace("'", "''") + "'";

        if (!String.IsNullOrEmpty(m_MandatoryFilter))
            sqlQuery += " AND " + m_MandatoryFilter;

        int id_ = (int)sqlUtils.GetSqlScalar("IF EXISTS (" + sqlQuery + ") " + sqlQuery + " ELSE SELECT 0", m_useConfigDatabase);
        if (id_ > 0)
        {
            m_Code = code;
            this.ID = id_;
            return true;
        }
        else
            return ActionSelectItem(code, 0);
    }

    [Localizable(false)]
    private string ID2Code(int id)
    {
        string sqlQuery = "SELECT IsNull(" + m_CodeField + ", '') FROM cdn." + m_TableName + " WHERE " + m_IDField + " = " + id.ToString();

        if (!String.IsNullOrEmpty(m_MandatoryFilter))
            sqlQuery += " AND " + m_MandatoryFilter;

        // Returns an empty string when no row matches the id and filter, for example when m_ID is
        // still 0.
        return (string)OptimaContext.Instance.Data.SqlUtils.GetSqlScalar("IF EXISTS (" + sqlQuery + ") " + sqlQuery + " ELSE SELECT ''", m_useConfigDatabase);
    }
}

/// <summary>
/// Sends every action to a COM object created from a ProgID and given the three parameters. The
/// table settings stay empty, so the base SQL paths are not used by these overrides.
/// </summary>
[Serializable]
public class CallLookupCOM : CallLookupList
{
    ICOMLookupObj m_COMLookupObj;

    public CallLookupCOM(string _comLookupClassID, string _par1, string _par2, string _par3)
    {
        // A blank ProgID shows a message and then throws.
        if (string.IsNullOrWhiteSpace(_comLookupClassID))
        {
            string _message = ParametryDynamiczne_Resources.LookupCOM_NiePodanoNazwyKlasy;
            MessageBox.Show(_message);
            throw new Exception(_message);
        }

        // An unregistered ProgID gives null here rather than an exception.
        Type _comType = Type.GetTypeFromProgID(_comLookupClassID);

        if(_comType == null)
        {
            string _message = string.Format(ParametryDynamiczne_Resources.LookupCOM_NieUdaloSiePobracTypuKlasy, _comLookupClassID);
            MessageBox.Show(_message);
            throw new Exception(_message);
        }

        // The as-cast gives null when the created object does not implement ICOMLookupObj.
        m_COMLookupObj = Activator.CreateInstance(_comType) as ICOMLookupObj;
        if (m_COMLookupObj == null)
            MessageBox.Show(string.Format(ParametryDynamiczne_Resources.LookupCOM_NieUdaloSieWykreowacObiektuKlasyOTypie, _comLookupClassID, _comType.Name));

        m_COMLookupObj.Par1 = _par1;
        m_COMLookupObj.Par2 = _par2;
        m_COMLookupObj.Par3 = _par3;
    }

    /// <summary>
    /// Each override calls this first.
    /// </summary>
    private void EnsureObjectIsNotNull()
    {
        if (m_COMLookupObj == null)
            throw new Exception(ParametryDynamiczne_Resources.LookupCOM_NieWykreowanoObiektu);
    }

    public override bool ActionInit(string code, int id)
    {
        this.EnsureObjectIsNotNull();

        try
        {
            // Setting Code lets the COM object resolve it. Its Code and ID are read back, so an
            // unknown code or an ID that is not numeric ends in the catch.
            m_COMLookupObj.Code = code;

            m_Code = m_COMLookupObj.Code;
            this.ID = Convert.ToInt32(m_COMLookupObj.ID);

            return true;
        }
        catch (Exception)
        {
            try
            {
                // Second attempt: resolve by id instead of by code.
                m_COMLookupObj.ID = id.ToString();

                m_Code = m_COMLookupObj.Code;
                this.ID = Convert.ToInt32(m_COMLookupObj.ID);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public override bool ActionAcceptCode(string code)
    {
        this.EnsureObjectIsNotNull();

        try
        {
            m_COMLookupObj.Code = code;
            m_Code = m_COMLookupObj.Code;
            this.ID = Convert.ToInt32(m_COMLookupObj.ID);

            return true;
        }
        catch (Exception)
        {
            // Any failure opens the COM selection with id 0.
            return this.ActionSelectItem(code, 0);
        }
    }

    public override bool ActionSelectItem(string code, int id)
    {
        this.EnsureObjectIsNotNull();

        // A non-zero return from Select means an item was chosen. Zero leaves Code and ID
        // unchanged; the manager and LookupCanceled play no part here.
        if (m_COMLookupObj.Select(code, id.ToString()) != 0)
        {
            m_Code = m_COMLookupObj.Code;
            this.ID = Convert.ToInt32(m_COMLookupObj.ID);

            return true;
        }

        return false;
    }
}

#endregion
}
