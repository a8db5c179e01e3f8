using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Win32; // To add registry entries
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.Services;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.DynamicParametersLanguage.Resources;
using Optima.Utils.DynamicLanguage;

namespace DynamicParameterStorage
{
  /// <summary>
  /// This is an implementation of IDynamicParameterHandler interface.
  /// This class allows you to load and save dynamic field parameters and to filter dynamic parameter settings.
  /// </summary>
  internal class RegistryParameterHandler : IDynamicParameterHandler
  {
    private readonly OptimaContext _context;
    private readonly Action<Action> _propertyChangedInvoker;

    public Action<Action> PropertyChangedInvoker
    {
      get { return _propertyChangedInvoker; }
    }

    /// <summary>
    /// Constructs RegistryParameterHandler class.
    /// </summary>
    public RegistryParameterHandler()
    {
      _context = OptimaContext.Instance;
      // The invoker runs the given action at once on the calling thread, with no dispatching.
      _propertyChangedInvoker = (a) => a();
    }

    #region Implementation of IDynamicParameterHandler

    /// <summary>
    /// Store boolean parameter in registry.
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <param name="parameterKey">Parameter key</param>
    /// <param name="parameterValue">Parameter value which should be stored in registry</param>
    public void SaveBooleanValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey, bool parameterValue)
    {
      // Booleans are stored as the text "0" or "1", not as a DWORD, so the read side can parse
      // them as strings.
      string key = BooleanToRegistryConvert(parameterValue);
      this.SaveValue(name, isStandardParameter, isMultivalueParameter, parameterNumber, parameterKey, key);
    }

    /// <summary>
    /// Stores complex parameter in registry.
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <param name="parameterKey">Parameter key</param>
    /// <param name="parameterValue">Parameter value which should be stored in registry as text value</param>
    public void SaveComplexValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey, Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue parameterValue)
    {
      string key = ComplexValueToRegistryConvert(parameterValue);
      this.SaveValue(name, isStandardParameter, isMultivalueParameter, parameterNumber, parameterKey, key);
    }

    /// <summary>
    /// Store date parameter in registry.
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <param name="parameterKey">Parameter key</param>
    /// <param name="parameterValue">Parameter value which should be stored in registry</param>
    public void SaveDateValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey, DateTime parameterValue)
    {
      string key = DateToRegisteryConvert(parameterValue);
      this.SaveValue(name, isStandardParameter, isMultivalueParameter, parameterNumber, parameterKey, key);
    }

    /// <summary>
    /// Store time parameter in registry.
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <param name="parameterKey">Parameter key</param>
    /// <param name="parameterValue">Parameter value which should be stored in registry</param>
    public void SaveTimeValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey, DateTime parameterValue)
    {
      string key = TimeToRegisteryConvert(parameterValue);
      this.SaveValue(name, isStandardParameter, isMultivalueParameter, parameterNumber, parameterKey, key);
    }

    /// <summary>
    /// Store date and time parameter in registry.
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <param name="parameterKey">Parameter key</param>
    /// <param name="parameterValue">Parameter value which should be stored in registry</param>
    public void SaveDateTimeValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey, DateTime parameterValue)
    {
      string key = DateTimeToRegistryConvert(parameterValue);
      this.SaveValue(name, isStandardParameter, isMultivalueParameter, parameterNumber, parameterKey, key);
    }

    /// <summary>
    /// Store number or text parameter in registry.
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <param name="parameterKey">Parameter key</param>
    /// <param name="parameterValue">Parameter value which should be stored in registry</param>
    public void SaveObjectValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey, object parameterValue)
    {
      this.SaveValue(name, isStandardParameter, isMultivalueParameter, parameterNumber, parameterKey, parameterValue);
    }

    /// <summary>
    /// Store boolean parameter filter in registry.
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <param name="filterKey">Key of the filter</param>
    /// <param name="filterValue">Filter value which should be stored in registry</param>
    public void SaveBooleanFilterValue(string windowKey, string tableKey, string columnKey, string filterKey, bool filterValue)
    {
      string key = BooleanToRegistryConvert(filterValue);
      this.SaveFilterValue(windowKey, tableKey, columnKey, filterKey, key);
    }

    /// <summary>
    /// Store complex parameter filter in registry.
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <param name="filterKey">Key of the filter</param>
    /// <param name="filterValue">Filter value which should be stored in registry</param>
    public void SaveComplexFilterValue(string windowKey, string tableKey, string columnKey, string filterKey, Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue filterValue)
    {      
      string key = ComplexValueToRegistryConvert(filterValue);
      this.SaveFilterValue(windowKey, tableKey, columnKey, filterKey, key);
    }

    /// <summary>
    /// Store date parameter filter in registry.
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <param name="filterKey">Key of the filter</param>
    /// <param name="filterValue">Filter value which should be stored in registry</param>
    public void SaveDateFilterValue(string windowKey, string tableKey, string columnKey, string filterKey, DateTime filterValue)
    {
      string key = DateToRegisteryConvert(filterValue);
      this.SaveFilterValue(windowKey, tableKey, columnKey, filterKey, key);
    }

    /// <summary>
    /// Store time parameter filter in registry.
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <param name="filterKey">Key of the filter</param>
    /// <param name="filterValue">Filter value which should be stored in registry</param>
    public void SaveTimeFilterValue(string windowKey, string tableKey, string columnKey, string filterKey, DateTime filterValue)
    {
      string key = TimeToRegisteryConvert(filterValue);
      this.SaveFilterValue(windowKey, tableKey, columnKey, filterKey, key);
    }

    /// <summary>
    /// Store date and time parameter filter in registry.
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <param name="filterKey">Key of the filter</param>
    /// <param name="filterValue">Filter value which should be stored in registry</param>
    public void SaveDateTimeFilterValue(string windowKey, string tableKey, string columnKey, string filterKey, DateTime filterValue)
    {
      string key = DateTimeToRegistryConvert(filterValue);
      this.SaveFilterValue(windowKey, tableKey, columnKey, filterKey, key);
    }

    /// <summary>
    /// Store number or text parameter filter in registry.
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <param name="filterKey">Key of the filter</param>
    /// <param name="filterValue">Filter value which should be stored in registry</param>
    public void SaveObjectFilterValue(string windowKey, string tableKey, string columnKey, string filterKey, object filterValue)
    {
      this.SaveFilterValue(windowKey, tableKey, columnKey, filterKey, filterValue);
    }

    /// <summary>
    /// Method reads boolean value from parameter.
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <param name="parameterKey">Parameter key</param>
    /// <returns>Return the value from the registry as bool. Return false if no setting was given.</returns>
    public bool? ReadBooleanValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey)
    {
      string result = this.ReadValue(name, isStandardParameter, isMultivalueParameter, parameterNumber, parameterKey);
      return RegistryToBooleanConvert(result);
    }

    /// <summary>
    /// Method reads complex value from parameter.
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <param name="parameterKey">Parameter key</param>
    /// <returns>Return the value from the registry as ComplexValue. Return an empty value if no setting was given.</returns>
    public Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue ReadComplexValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey)
    {
      string result = this.ReadValue(name, isStandardParameter, isMultivalueParameter, parameterNumber, parameterKey);
      return RegistryToComplexValueConvert(result);
    }

    /// <summary>
    /// Method reads date value from parameter.
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <param name="parameterKey">Parameter key</param>
    /// <returns>Return the value from the registry as nullable DateTime. Return null if no setting was given.</returns>
    public DateTime? ReadDateValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey)
    {
      string result = this.ReadValue(name, isStandardParameter, isMultivalueParameter, parameterNumber, parameterKey);
      return RegistryToDateConvert(result);
    }

    /// <summary>
    /// Method reads time value from parameter.
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <param name="parameterKey">Parameter key</param>
    /// <returns>Return the value from the registry as nullable DateTime. Return null if no setting was given.</returns>
    public DateTime? ReadTimeValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey)
    {
      string result = this.ReadValue(name, isStandardParameter, isMultivalueParameter, parameterNumber, parameterKey);
      return RegistryToTimeConvert(result);
    }

    /// <summary>
    /// Method reads date and time value from parameter.
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <param name="parameterKey">Parameter key</param>
    /// <returns>Return the value from the registry as nullable DateTime. Return null if no setting was given.</returns>
    public DateTime? ReadDateTimeValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey)
    {
      string result = this.ReadValue(name, isStandardParameter, isMultivalueParameter, parameterNumber, parameterKey);
      return RegistryToDateTimeConvert(result);
    }

    /// <summary>
    /// Method reads the value from the parameter.
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <param name="parameterKey">Parameter key</param>
    /// <returns>Return the value from the registry. Return null if no setting was given.</returns>
    public string ReadRawValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey)
    {
      return ReadValue(name, isStandardParameter, isMultivalueParameter, parameterNumber, parameterKey);
    }

    /// <summary>
    /// Method reads boolean value from dynamic parameter filter.
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <param name="filterKey">Key of the filter</param>
    /// <returns>Value from the registry. Return false if no setting was given.</returns>
    public bool? ReadBooleanFilterValue(string windowKey, string tableKey, string columnKey, string filterKey)
    {
      string result = this.ReadFilterValue(windowKey, tableKey, columnKey, filterKey);
      return RegistryToBooleanConvert(result);
    }

    /// <summary>
    /// Method reads complex value from dynamic parameter filter.
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <param name="filterKey">Key of the filter</param>
    /// <returns>Value from the registry. Return an empty value if no setting was given.</returns>
    public Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue ReadComplexFilterValue(string windowKey, string tableKey, string columnKey, string filterKey)
    {
      string result = this.ReadFilterValue(windowKey, tableKey, columnKey, filterKey);
      return RegistryToComplexValueConvert(result);
    }

    /// <summary>
    /// Method reads date value from dynamic parameter filter.
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <param name="filterKey">Key of the filter</param>
    /// <returns>Value from the registry. Return null if no setting was given.</returns>
    public DateTime? ReadDateFilterValue(string windowKey, string tableKey, string columnKey, string filterKey)
    {
      string result = this.ReadFilterValue(windowKey, tableKey, columnKey, filterKey);
      return RegistryToDateConvert(result);
    }

    /// <summary>
    /// Method reads time value from dynamic parameter filter.
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <param name="filterKey">Key of the filter</param>
    /// <returns>Value from the registry. Return null if no setting was given.</returns>
    public DateTime? ReadTimeFilterValue(string windowKey, string tableKey, string columnKey, string filterKey)
    {
      string result = this.ReadFilterValue(windowKey, tableKey, columnKey, filterKey);
      return RegistryToTimeConvert(result);
    }

    /// <summary>
    /// Method reads date and time value from dynamic parameter filter.
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <param name="filterKey">Key of the filter</param>
    /// <returns>Value from the registry. Return null if no setting was given.</returns>
    public DateTime? ReadDateTimeFilterValue(string windowKey, string tableKey, string columnKey, string filterKey)
    {
      string result = this.ReadFilterValue(windowKey, tableKey, columnKey, filterKey);
      return RegistryToDateTimeConvert(result);
    }

    /// <summary>
    /// Method reads the value from dynamic parameter filter.
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <param name="filterKey">Key of the filter</param>
    /// <returns>Value from the registry. Return null if no setting was given.</returns>
    public string ReadRawFilterValue(string windowKey, string tableKey, string columnKey, string filterKey)
    {
      return ReadFilterValue(windowKey, tableKey, columnKey, filterKey);
    }

    /// <summary>
    /// Reads dropdown items (identifier and description) from the given SQL query.
    /// </summary>
    /// <returns>Dictionary of dropdown items</returns>
    public Dictionary<object, string> GetDropdownItems(string sql)
    {
      Dictionary<object, string> erpContractorClassificationItemSelected = new Dictionary<object, string>();

      // The query must return at least two columns; only the first two are read, and any further
      // columns are ignored.
      foreach (DataRow row in _context.Data.SqlUtils.GetSqlDataTable(sql, false).Rows)
      {
        object id = row[0];
        object list = row[1];

        
        // Rows are keyed by the first column only when that column is an integer type and the
        // second is not; otherwise the columns are swapped, so the second column becomes the key
        // and the first becomes the text.
        int isMasterCase = 1;
        // The test compares the first three letters of the CLR type name, so Int16, Int32 and
        // Int64 all count as integer, while a DBNull or other type takes the swapped branch.
        if (id.GetType().Name.Substring(0, 3) == "Int" && (list.GetType().Name.Substring(0, 3) != "Int"))
        {
          isMasterCase = 0;
        }

        if (isMasterCase == 0)
        {
          // Dictionary.Add throws ArgumentException on a duplicate key, so the key column must
          // hold unique values; a null key also throws.
          erpContractorClassificationItemSelected.Add(id, Convert.ToString(list));
        }
        else
        {
          erpContractorClassificationItemSelected.Add(list, Convert.ToString(id));
        }
      }

      return erpContractorClassificationItemSelected;
    }

    /// <summary>
    /// Performs lookup in the given list with the given code.
    /// </summary>
    /// <param name="lookup">Lookup data. This data come from configuration parameters table.</param>
    /// <param name="value">Code or id which needs to be found in the list</param>
    /// <returns></returns>
    public Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue LookupValue(Optima.Utils.DynamicLanguage.DynamicParameters.DynamicParameterLookupData lookup, Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue value)
    {
      LookupResolver usrCallLookup = new LookupResolver(lookup);

      return usrCallLookup.LookupValue(value);
    }


    #endregion Implementation of IDynamicParameterHandler

    #region Converters

    /// <summary>
    /// Boolean to string converter
    /// </summary>
    /// <param name="value">boolean parameter</param>
    /// <returns>string 0 for false and 1 for true</returns>
    private string BooleanToRegistryConvert(bool value)
    {
      if (!value)
      {
        return "0";
      }
      return "1";
    }

    /// <summary>
    /// Converts value from registry to the boolean values.
    /// </summary>
    /// <param name="value">string 0 for false and 1 for true</param>
    /// <returns>boolean value from registry or false</returns>
    private bool? RegistryToBooleanConvert(string value)
    {
      // Null or empty gives false, never null, even though the result type is nullable. Any other
      // text must parse as an integer or Convert.ToInt32 throws; every nonzero number counts as
      // true.
      return (!string.IsNullOrEmpty(value)) && (Convert.ToInt32(value) != 0);
    }

    /// <summary>
    /// Converts value from registry to the ComplexValue values.
    /// </summary>
    /// <param name="value">string from registry</param>
    /// <returns>ComplexValue value from registry or an empty value</returns>
    private Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue RegistryToComplexValueConvert(string value)
    {
      // Split always returns at least one element, so a null or empty registry value lands in case
      // 1 and yields id 0 with an empty code; case 0 is never reached. A stored text with more
      // than one '|' throws InvalidOperationException.
      string[] data = (value ?? string.Empty).Split('|');
      int dataLength = data.Length; 

      switch (dataLength)
      {
        case 0:
          return new Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue(0, string.Empty);
        case 1:
          int key;
          // TryParse leaves key at 0 when the text is empty or not a number, so a missing id reads
          // back as 0.
          int.TryParse(data[0], out key);
          return new Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue(key, string.Empty);
        case 2:
          int withKey;
          // Id and code are split at the first and only separator, e.g. "15|ABC" gives id 15 and
          // code "ABC", and "|ABC" gives id 0 and code "ABC".
          int.TryParse(data[0], out withKey);
          return new Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue(withKey, data[1]);
        default:
          throw new InvalidOperationException();
      }
    }
    /// <summary>
    /// Converts value from registry to the DateTime values.
    /// </summary>
    /// <param name="value">string from registry</param>
    /// <returns>DateTime? value from registry or null</returns>
    private DateTime? RegistryToDateConvert(string value)
    {
      return DynamicLanguageHelper.Str2Date(value);
    }

    /// <summary>
    /// Converts value from registry to the TimeTime values.
    /// </summary>
    /// <param name="value">string from registry</param>
    /// <returns>DateTime? value from registry or null</returns>
    private DateTime? RegistryToTimeConvert(string value)
    {
      return DynamicLanguageHelper.Str2Time(value);
    }

    /// <summary>
    /// Converts value from registry to the DateTime? values.
    /// </summary>
    /// <param name="value">string from registry</param>
    /// <returns>DateTime? value from registry or null</returns>
    private DateTime? RegistryToDateTimeConvert(string value)
    {
      return DynamicLanguageHelper.Str2DateTime(value);
    }

    /// <summary>
    /// Converts value from ComplexValue to the string.
    /// </summary>
    /// <param name="value">ComplexValue value</param>
    /// <returns>string value</returns>
    private string ComplexValueToRegistryConvert(Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue value)
    {
      // An id of 0 is written as an empty segment, so it reads back as 0 through TryParse; e.g. id
      // 0 with code "ABC" is stored as "|ABC".
      string id = value.Id != 0 ? value.Id.ToString() : string.Empty;
      string code = value.Code ?? string.Empty;

      // A value with no id and no code is stored as an empty string, which reads back as id 0 and
      // an empty code.
      if (string.IsNullOrEmpty(id) && string.IsNullOrEmpty(code))
      {
        return string.Empty;
      }

      // The code is written unchanged, so a code that contains '|' makes the stored text split
      // into more than two parts when read back.
      return id + "|" + code;
    }

    /// <summary>
    /// Converts value from DateTime to the string.
    /// </summary>
    /// <param name="value">DateTime value</param>
    /// <returns>string value</returns>
    private string DateToRegisteryConvert(DateTime value)
    {
      // Fixed-width fields give yyyy-MM-dd regardless of the current culture, e.g. 5 March 2024
      // becomes "2024-03-05".
      return value.Year.ToString("0000") + "-" + value.Month.ToString("00") + "-" + value.Day.ToString("00");
    }

    /// <summary>
    /// Converts value from time to the string.
    /// </summary>
    /// <param name="value">Tome value</param>
    /// <returns>string value</returns>
    private string TimeToRegisteryConvert(DateTime value)
    {
      // Writes HH:mm:ss.fff on a 24-hour clock; the date part is dropped, e.g. 14:07:09.042
      // becomes "14:07:09.042".
      return value.Hour.ToString("00") + ":" + value.Minute.ToString("00") + ":" + value.Second.ToString("00") + "." + value.Millisecond.ToString("000");
    }

    /// <summary>
    /// Converts value from DateTime to the string.
    /// </summary>
    /// <param name="value">DateTime value</param>
    /// <returns>string value</returns>
    private string DateTimeToRegistryConvert(DateTime value)
    {
      // Date and time joined by one space, e.g. "2024-03-05 14:07:09.042"; the DateTime Kind is
      // not stored.
      return value.Year.ToString("0000") + "-" + value.Month.ToString("00") + "-" + value.Day.ToString("00") + " " + value.Hour.ToString("00") + ":" + value.Minute.ToString("00") + ":" + value.Second.ToString("00") + "." + value.Millisecond.ToString("000");
    }

    #endregion Converters

    #region Registry operations

    /// <summary>
    /// Chain of access for operations on dynamic parameters.
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <returns>Returns the path to the key</returns>
    private string GetPathToParameterValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber)
    {
      // The parameter path ends in "{name}\STD|USR\[Z]{number}" under HKEY_CURRENT_USER, e.g. name
      // "X", user, multivalue, number 3 gives "...\X\USR\Z3".
      string standard = (isStandardParameter) ? "STD" : "USR";
      string multivalue = (isMultivalueParameter) ? "Z" : string.Empty;
      // The number is written as given, with no check against the 1 to 5 range.
      string path = string.Format(@"SOFTWARE\CDN\CDN Opt!ma\ParametryDynamiczne\{0}\{1}\{2}{3}", name, standard, multivalue, parameterNumber);

      return path;
    }

    /// <summary>
    /// Chain of access for operations on dynamic parameters filters.
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <returns>Returns the path to the key</returns>
    private string GetPathToFilterValue(string windowKey, string tableKey, string columnKey)
    {
      // A filter value sits under "Filtry\{window}\{table}\{column}", and the filter key is the
      // value name inside that key; a parameter named "Filtry" shares the same subtree.
      string path = @"SOFTWARE\CDN\CDN Opt!ma\ParametryDynamiczne\Filtry\" + windowKey + @"\" + tableKey + @"\" + columnKey;
      return path;
    }

    /// <summary>
    /// Open parameter for read operations
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <returns>Returns the RegistryKey class with the given key name accessible for read operations.</returns>
    private RegistryKey OpenRegistryKeyForRead(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber)
    {
      string pathKey = GetPathToParameterValue(name, isStandardParameter, isMultivalueParameter, parameterNumber);
      // OpenSubKey returns null when the key is missing; the read methods turn that into a null
      // result through the ?. operator.
      return Registry.CurrentUser.OpenSubKey(pathKey);
    }

    /// <summary>
    /// Open parameter for read operations
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <returns>Returns the RegistryKey class with the given key name accessible for read operations.</returns>
    private RegistryKey OpenRegistryKeyForRead(string windowKey, string tableKey, string columnKey)
    {
      string pathKey = GetPathToFilterValue(windowKey, tableKey, columnKey);
      return Registry.CurrentUser.OpenSubKey(pathKey);
    }

    /// <summary>
    /// Open parameter for read/write operations
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <returns>Returns the RegistryKey class with the given key name accessible for read/write operations.</returns>
    private RegistryKey OpenRegistryKeyForWrite(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber)
    {
      string pathKey = GetPathToParameterValue(name, isStandardParameter, isMultivalueParameter, parameterNumber);
      // Reuses the key when it exists and creates the whole path otherwise, so a save never fails
      // because the key is missing.
      return Registry.CurrentUser.OpenSubKey(pathKey, true) ?? Registry.CurrentUser.CreateSubKey(pathKey);
    }

    /// <summary>
    /// Open parameter for read/write operations
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column of the card</param>
    /// <returns>Returns the RegistryKey class with the given key name accessible for read/write operations.</returns>
    private RegistryKey OpenRegistryKeyForWrite(string windowKey, string tableKey, string columnKey)
    {
      string pathKey = GetPathToFilterValue(windowKey, tableKey, columnKey);
      return Registry.CurrentUser.OpenSubKey(pathKey, true) ?? Registry.CurrentUser.CreateSubKey(pathKey);
    }

    /// <summary>
    /// Performs write access to the registry
    /// </summary>
    /// <typeparam name="TValue">Type of the value to be written</typeparam>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <param name="parameterKey">Parameter key</param>
    /// <param name="valueToSave">Value that is to be saved in the registry</param>
    private void SaveValue<TValue>(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey, TValue valueToSave)
    {
      using (RegistryKey baseKey = OpenRegistryKeyForWrite(name, isStandardParameter, isMultivalueParameter, parameterNumber))
      {
        // SetValue picks the registry kind from the runtime type of the value. The typed save
        // methods pass strings, while SaveObjectValue can pass an int, which is stored as a DWORD.
        baseKey.SetValue(parameterKey, valueToSave);
      }
    }

    /// <summary>
    /// Performs write access to the registry
    /// </summary>
    /// <typeparam name="TValue">Type of the value to be written</typeparam>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column for which the registry is saved</param>
    /// <param name="filterKey">Key of the filter</param>
    /// <param name="valueToSave">Value that is to be saved in the registry</param>
    private void SaveFilterValue<TValue>(string windowKey, string tableKey, string columnKey, string filterKey, TValue valueToSave)
    {
      using (RegistryKey baseKey = OpenRegistryKeyForWrite(windowKey, tableKey, columnKey))
      {
        baseKey.SetValue(filterKey, valueToSave);
      }
    }

    /// <summary>
    /// Performs read access to the registry
    /// </summary>
    /// <param name="name">Name of the parameter</param>
    /// <param name="isStandardParameter">True if registry subkeys STD, false for USR</param>
    /// <param name="isMultivalueParameter">True if registry subkey Z, false for empty</param>
    /// <param name="parameterNumber">Parameter number from 1 to 5</param>
    /// <param name="parameterKey">Parameter key</param>
    /// <returns>Return the value from the registry as string. Return null if no setting was given.</returns>
    private string ReadValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey)
    {
      using (RegistryKey baseKey = OpenRegistryKeyForRead(name, isStandardParameter, isMultivalueParameter, parameterNumber))
      {
        // The value is turned into text, so a DWORD written through SaveObjectValue with a number
        // reads back as its decimal string.
        return baseKey?.GetValue(parameterKey)?.ToString();
      }
    }

    /// <summary>
    /// Performs read access to the registry
    /// </summary>
    /// <param name="windowKey">Key of the window for which the registry is saved</param>
    /// <param name="tableKey">Key of the table for which the registry is saved</param>
    /// <param name="columnKey">Key of the column for which the registry is saved</param>
    /// <param name="filterKey">Key of the filter</param>
    /// <returns>Return the value from the registry as string. Return null if no setting was given.</returns>
    private string ReadFilterValue(string windowKey, string tableKey, string columnKey, string filterKey)
    {
      using (RegistryKey baseKey = OpenRegistryKeyForRead(windowKey, tableKey, columnKey))
      {
        // Same rule as for parameters: a missing key or value gives null, and a value of another
        // type than string is turned into text.
        return baseKey?.GetValue(filterKey)?.ToString();
      }
    }


    #endregion Registry operations

    /// <summary>
    /// private call interface class
    /// </summary>
    private class LookupResolver
    {
      private CallLookupList calllookup;

      /// <summary>
      ///     The constructor for creating the LookupResolver call interface
      /// </summary> 
      public LookupResolver(DynamicParameterLookupData lookupData)
      {
        // The "*COM*" marker selects the COM lookup. When creating it fails for any reason, the
        // lookup falls back to a plain list built from the same three parameters.
        if (lookupData.ProcDll == "*COM*")
        {
          try
          {
            calllookup = new CallLookupCOM(lookupData.ProcName, lookupData.Parameter1, lookupData.Parameter2, lookupData.Parameter3);
          }
          catch (Exception)
          {
            calllookup = new CallLookupList(lookupData.Parameter1, lookupData.Parameter2, lookupData.Parameter3);
          }
        }
        else
        {
          try
          {
            // The procedure name is upper-cased before it is looked up, so names match regardless
            // of case. The dll name goes into Init as the only element of the array.
            calllookup = CallRegistry.Instance.GetCallLookup(lookupData.ProcName.ToUpper()).Invoke(lookupData.Parameter1, lookupData.Parameter2, lookupData.Parameter3);
            calllookup.Init(new string[] { lookupData.ProcDll });
          }
          catch (ArgumentException)
          {
            calllookup = new CallLookupList(lookupData.Parameter1, lookupData.Parameter2, lookupData.Parameter3);
          }
        }
      }

      /// <summary>
      /// Performs lookup in the given list with the given code.
      /// </summary>
      /// <param name="lookup">Lookup data. This data come from end user.</param>
      /// <returns>ComplexValue object found in the list</returns>
      public Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue LookupValue(Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue lookup)
      {
        // When ActionInit reports no match, the result has id 0 and the localized "not found" text
        // in place of the code, not the code the user entered.
        if (!calllookup.ActionInit(lookup.Code, lookup.Id))
          return new Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue(0, DynamicParametersLanguageResources.PozycjaBrak);

        // On a match, the id and code come from the lookup object, so they can differ from what
        // the user entered, e.g. a value found by id alone gets its code filled in.
        return new Optima.Utils.DynamicLanguage.DynamicParameters.ComplexValue(calllookup.ID, calllookup.Code);
      }
    }
  }
}
