using System;
using System.Globalization;
using System.Text;
using System.Linq;



namespace Optima.Common.Logic.Filters
{
    /// <summary>
    /// Represents an operand used by the filter
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public class FilterOperand
    {
        string _ParameterName;
        string _ParameterMask;
        object _Value;
        bool _ValueIsExpression;
        bool _HasParameter;
        string _OriginalText;
        /// <summary>
        /// Initializes a new instance of the FilterOperand class.
        /// </summary>
        public FilterOperand()
        {
            _ParameterName = string.Empty;
            _ParameterMask = string.Empty;
            _OriginalText = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the FilterOperand class with the original operand text.
        /// </summary>
        /// <param name="originalText">Original filter operand text</param>
        public FilterOperand(string originalText)
        {
            _ParameterName = string.Empty;
            _ParameterMask = string.Empty;
            _OriginalText = string.Empty;
            _OriginalText = originalText;
        }

        /// <summary>
        /// Converts a line of text to its FilterOperand representation.
        /// </summary>
        /// <param name="operandText">The operand text</param>
        /// <returns>The converted FilterOperand</returns>
        public static FilterOperand Parse(string operandText)
        {
            FilterOperand retVal = new FilterOperand(operandText);
            // Text starting with "?" or "'?" is a prompted parameter, laid out as ?mask|name or
            // ?mask|name:default. Anything else is either an expression in braces or a literal.
            if (operandText.StartsWith("?") || operandText.StartsWith("'?"))
            {
                string operand = operandText;
                if (operandText.StartsWith("'") && operandText.EndsWith("'"))
                    operand = operandText.Substring(1, operandText.Length - 2);
                retVal.HasParameter = true;
                // Both '|' and ':' act as separators, so a mask, name or default that contains
                // either character shifts the elements. A parameter with no separator throws
                // IndexOutOfRangeException on the next line but one.
                string[] parameterElements = operand.Split('|', ':');
                retVal.ParameterMask = parameterElements[0].TrimStart('?');
                retVal.ParameterName = parameterElements[1];
                // A default value is read only when there are exactly three elements. Extra
                // separators leave Value null.
                if (parameterElements.Length == 3)
                {
                    if (parameterElements[2].Contains("{") && parameterElements[2].Contains("}"))
                    {
                        retVal.ValueIsExpression = true;
                        // The braces and any stray single quotes are trimmed from the ends only,
                        // so "{a}" gives "a".
                        retVal.Value = parameterElements[2].Trim(new char[] { '{', '}', '\'' });
                    }
                    else
                        retVal.Value = typeConvert(parameterElements[2]);
                }
            }
            else if (operandText.Contains("{") && operandText.Contains("}"))
            {
                retVal.ValueIsExpression = true;
                retVal.Value = operandText.Trim(new char[] { '{', '}', '\'' });
            }
            else
                retVal.Value = typeConvert(operandText);

            return retVal;
        }



        /// <summary>
        /// The first matching delimiter decides the type: #..# is a DateTime, '..' or ".." is a
        /// string, text with a dot or comma is a decimal, and anything else is an Int32. Text that
        /// fits none of these throws FormatException.
        /// </summary>
        private static object typeConvert(string a)
        {
           object retValue = null;
            if (a.StartsWith("#") && a.EndsWith("#"))
            {
                retValue = Convert.ToDateTime(a.Trim('#'), System.Globalization.DateTimeFormatInfo.InvariantInfo);
            }
            else if (a.StartsWith("'") && a.EndsWith("'"))
            {
                retValue = a.Trim('\'');
            }
                
            else if (a.StartsWith("\"") && a.EndsWith("\""))
            {
                retValue = a.Trim('\"');
            }
                
            else if (a.Contains(".") || a.Contains(","))
            {
                // A comma is treated as the decimal separator, so "1,5" becomes 1.5m whatever the
                // current culture. Text with both a comma and a dot, such as "1,000.5", fails to
                // parse.
                retValue = Convert.ToDecimal(a.Replace(',', '.'), System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            
            else
            {

                // Unlike the other branches, this one uses the current culture.
                retValue = Convert.ToInt32(a);
            }
            return retValue;
        }

        /// <summary>
        /// Gets a value indicating whether the filter operand is a aprameter or it is an expression
        /// </summary>
        public bool NeedConversion
        {
            get
            {
                return this.HasParameter || this.ValueIsExpression;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter operand is a parameter
        /// </summary>
        public bool HasParameter
        {
            get { return _HasParameter; }
            set { _HasParameter = value; }
        }

        /// <summary>
        /// Gets or sets the user-defined parameter name
        /// </summary>
        public string ParameterName
        {
            get { return _ParameterName; }
            set { _ParameterName = value; }
        }

        /// <summary>
        /// Gets or sets the mask for the user-defined parameter
        /// </summary>
        public string ParameterMask
        {
            get { return _ParameterMask; }
            set { _ParameterMask = value; }
        }

        /// <summary>
        /// Gets or sets the operand value
        /// </summary>
        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the operand should be handled as an expression
        /// </summary>
        public bool ValueIsExpression
        {
            get { return _ValueIsExpression; }
            set { _ValueIsExpression = value; }
        }

        /// <summary>
        /// Gets the text representation of the filter operand, when it was created.
        /// </summary>
        public string OriginalText
        {
            get { return _OriginalText; }
        }

        /// <summary>
        /// Rebuilds the operand text in the same shapes that Parse accepts. Dates are written in
        /// invariant short form, for example #01/31/2024#, which Parse reads back with the
        /// invariant culture.
        /// </summary>
        public string GetFullText()
        {
            StringBuilder sb = new StringBuilder();
            if (_HasParameter)
            {
                sb.Append("?" + _ParameterMask + "|" + _ParameterName);
                if (_Value != null)
                    sb.Append(":");
            }

            
            if (_ValueIsExpression)
            {
                sb.Append("{" + _Value?.ToString() + "}");
            }
            else if (_Value is DateTime)
            {
                DateTime dt = (DateTime)_Value;
                sb.Append("#" + dt.ToString("d", CultureInfo.InvariantCulture) + "#");
            }
            else if (_Value is string)
                sb.Append("\"" + _Value?.ToString() + "\"");

            else
                sb.Append(_Value);

            return sb.ToString();
        }

        public override string ToString()
        {
            // Produces only the parameter part and ignores Value, so it is meaningless for
            // operands that are not parameters.
            return "?" + _ParameterMask + "|" + _ParameterName;
        }
    }
}
