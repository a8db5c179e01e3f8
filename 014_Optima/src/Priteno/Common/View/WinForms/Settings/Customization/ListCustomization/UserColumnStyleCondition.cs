/*
 * Stores a column-style condition in two forms: SqlExpression holds SQL text and
 * CriteriaExpression holds the filter builder's string. Each one raises PropertyChanged only when
 * its value actually changes. A condition that has SQL but no criteria counts as advanced, meaning
 * it exists only as free SQL.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Priteno.Common.View.WinForms.Settings.Customization.ListCustomization
{
    [XmlType]
    public class UserColumnStyleCondition : INotifyPropertyChanged
    {
        private string _SqlCondition=string.Empty;

        [DefaultValue("")]
        [XmlAttribute]
        public string SqlExpression
        {
            get { return _SqlCondition; }
            set
            {
                if (value != _SqlCondition)
                {
                    _SqlCondition = value;
                    OnPropertyChanged("SqlExpression");
                }
            }
        }

        private string _CriteriaCondition=string.Empty;

        [DefaultValue("")]
        [XmlAttribute]
        public string CriteriaExpression
        {
            get { return _CriteriaCondition; }
            set
            {
                if (value != _CriteriaCondition)
                {
                    _CriteriaCondition = value;
                    OnPropertyChanged("CriteriaExpression");
                }
            }
        }

        [XmlIgnore]
        public string Value
        {
            get { return SqlExpression; }
            set
            {
                // A new value writes the SQL and clears the criteria, so a non-empty new value
                // makes the condition advanced. An unchanged value leaves the criteria as it is.
                if (value != SqlExpression)
                {
                    SqlExpression = value;
                    CriteriaExpression =string.Empty;
                }
            }
        }

        [XmlIgnore]
        public bool IsAdvanced
        {
            // Empty or null SQL is never advanced, whatever the criteria holds.
            get { return !string.IsNullOrEmpty(SqlExpression) && string.IsNullOrEmpty(CriteriaExpression); }
        }

        /// <summary>
        /// Copies both strings only; event subscribers are not carried over.
        /// </summary>
        public UserColumnStyleCondition Clone()
        {
            return new UserColumnStyleCondition
            {
                SqlExpression = SqlExpression,
                CriteriaExpression = CriteriaExpression,
            };
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([Localizable(false)] string propertyName)
        {
            if (PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }

        #endregion
    }
}
