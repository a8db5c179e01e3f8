/*
 * Parses a SQL Server column type string and its column definition into a .NET type, with length,
 * precision, computed and identity flags. The constructor reads identity and nullability from the
 * upper-cased definition. Parse then matches the type text against one regex, and the regex's
 * named groups drive the other parsers. The type group that succeeds is looked up in the nullable
 * or the non-nullable dictionary. TypeShortcut reduces the non-nullable type to a one-letter
 * category.
 */
namespace Optima.Common.DataAccess.DataBase
{
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

  using Optima.Common.Helpers;

  using System.Linq;

using System.ComponentModel;

/// <summary>
/// Informacja o typie kolumny w bazie danych.
/// </summary>
  [Serializable]
  [Localizable(false)]
  public class TypeInfo
  {
    /// <summary>
    /// Each alternative names its .NET type through its group name, which must equal a key of
    /// typeDictionary. An optional "COMPUTED|" prefix sets Computed, as in "COMPUTED|INT". The
    /// empty object alternative succeeds only when nothing but whitespace follows, so "" maps to
    /// object. For DECIMAL(18,2), Precision is 18 and the scale is stored in Length as 2.
    /// </summary>
    private static readonly Regex typeRegex = new Regex(@"^(?<Computed>COMPUTED\|)?
                \s*(?<type>
                    (?<object>)|
                    (?<byte>TINYINT)|
                    (?<short>SMALLINT)|
                    (?<int>INTEGER|INT)|
                    (?<long>BIGINT)|
                    (?<double>FLOAT(\s*\(\s*(?<Precision>\d+)\s*\))?)|
                    (?<bool>BIT)|
                    (?<decimal>DECIMAL\s*\(\s*(?<Precision>\d+)(\s*,\s*(?<Length>\d+))?\s*\))|
                    (?<decimal>NUMERIC\s*\(\s*(?<Precision>\d+)(\s*,\s*(?<Length>\d+))?\s*\))|
                    (?<string>(NVARCHAR|VARCHAR|CHAR|TEXT|NTEXT)(\s*\(\s*(?<Length>\d+|MAX)\s*\))?)|
                    (?<DateTime>DATE)|
                    (?<DateTime>DATETIME)|
                    (?<DateTime>DATETIME2(\s*\(\s*(?<Precision>\d+)\s*\))?)|
                    (?<byteArray>IMAGE|VARBINARY\s*\(\s*(?<Length>\d+|MAX)\s*\)?) |                    
                    (?<Guid>UNIQUEIDENTIFIER)                    
                )\s*$",
            RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
    private static readonly IDictionary<string, Type> typeDictionary = new Dictionary<string, Type> {
      { "object", typeof(object) },
      { "byte", typeof(byte) },
      { "short", typeof(short) },
      { "int", typeof(int) },
      { "long", typeof(long) },
      { "double", typeof(double) },
      { "decimal", typeof(decimal) },
      { "string", typeof(string) },
      { "DateTime", typeof(DateTime) },
      { "byteArray", typeof(byte[]) },
      { "Guid", typeof(Guid) },
      { "bool", typeof(bool) }
    };

    /// <summary>
    /// Example: value "int" with definition "int identity(1,1) not null" gives Identity true and
    /// Type int, while definition "int null" gives int?. An identity column is never nullable, even
    /// without NOT NULL.
    /// </summary>
    public TypeInfo(string value, string definition)
    {
      definition = definition.ToUpperInvariant();
      Identity = IsIdentity(definition);
      bool allowNull = AllowNull(definition) && !Identity;
      Parse(value, allowNull);
    }

    /// <summary>
    /// Object, string and byte array map to themselves because, as reference types, they already
    /// accept null.
    /// </summary>
    private static readonly IDictionary<string, Type> nullTypeDictionary = new Dictionary<string, Type> {
      { "object", typeof(object) },
      { "byte", typeof(byte?) },
      { "short", typeof(short?) },
      { "int", typeof(int?) },
      { "long", typeof(long?) },
      { "double", typeof(double?) },
      { "decimal", typeof(decimal?) },
      { "string", typeof(System.String) },
      { "DateTime", typeof(DateTime?) },
      { "byteArray", typeof(byte[]) },
      { "Guid", typeof(Guid?) },
      { "bool", typeof(bool?) }
    };
    /// <summary>
    /// Type of parsed item
    /// </summary>
    public Type Type { get; private set; }
    /// <summary>
    /// Type of parsed item
    /// </summary>
    public Type NotNullType { get; private set; }

    /// <summary>
    /// Item length
    /// </summary>
    public int? Length { get; private set; }

    /// <summary>
    /// Item precision
    /// </summary>
    public int? Precision { get; private set; }

    /// <summary>
    /// Item is computed in database.
    /// </summary>
    public bool Computed { get; private set; }
    public bool Identity { get; }

    public string TypeShortcut
    {
      get
      {
        // Uses NotNullType, so nullability never changes the letter. DateTime gives D, object or
        // string gives C, and everything else, including bool, Guid and byte arrays, gives N.
        if (NotNullType == typeof(DateTime))
          return "D";
        if (NotNullType.In(new[] { typeof(object), typeof(string) }))
          return "C";
        return "N";
      }
    }

    /// <summary>
    /// Parse database type.
    /// </summary>
    private void Parse(string value, bool allowNull)
    {
      var match = typeRegex.Match(value);
      // Types outside the regex, such as MONEY or XML, end here with an ArgumentException.
      if (!match.Success)
        throw new ArgumentException(string.Format("DataBase type not found {0}", value));

      Computed = ParseComputed(match);
      ParsePrecision(match);
      ParseLength(match);
      ParseType(match, allowNull);
    }

    private void ParseType(Match match, bool allowNull)
    {
      foreach (var keyValuePair in typeDictionary)
      {
        // Only groups inside the matched alternative succeed, so exactly one key fits.
        if (!match.Groups[keyValuePair.Key].Success)
          continue;
        NotNullType = typeDictionary[keyValuePair.Key];
        Type = GetType(keyValuePair.Key, allowNull);
        return;
      }
    }

    private Type GetType(string typeName, bool allowNull)
    {
      if (!allowNull)
        return typeDictionary[typeName];
      else
        return nullTypeDictionary[typeName];
    }

    private void ParseLength(Match match)
    {
      if (!match.Groups["Length"].Success)
        return;

      var lengthStr = match.Groups["Length"].Value;
      // MAX leaves Length null, as in NVARCHAR(MAX), while NVARCHAR(50) gives 50.
      if (string.Compare(lengthStr, "MAX", true) != 0)
        Length = int.Parse(lengthStr);
    }

    private void ParsePrecision(Match match)
    {
      if (!match.Groups["Precision"].Success)
        return;

      Precision = int.Parse(match.Groups["Precision"].Value);
    }

    private bool ParseComputed(Match match)
    {
      return match.Groups["Computed"].Success;
    }

    private bool IsIdentity(string definition)
    {
      return definition.Contains("IDENTITY");
    }

    private bool AllowNull(string definition)
    {
      // This is a plain substring test on the upper-cased definition, so "NULL" or no null clause
      // at all means nullable.
      return !definition.Contains("NOT NULL");
    }
  }
}
