/*
 * Models one user-defined list column as an XML-serializable object that reports setting changes
 * through INotifyPropertyChanged. Plain settings live in fields behind change-checked setters.
 * DataExpression and Alias read and write through to an owned CustomColumnExpression, whose own
 * change events are passed on under the name "ColumnExpression". Edits to the Styles list rebuild
 * the expression's style expressions and then raise "Styles". StyleFieldNames and
 * TotalStyleByColumns are not serialized; UserColumnInfoCollection fills them when it recalculates
 * the links between columns.
 */
using System;
using System.ComponentModel;
using Optima.Common.Helpers;
using Optima.Common.DataAccess;
using System.Xml.Serialization;

using UserColumnStyle = Priteno.Common.View.WinForms.Settings.Customization.ListCustomization.UserColumnStyle;
using UserColumnStyleCollection = Priteno.Common.View.WinForms.Settings.Customization.ListCustomization.UserColumnStyleCollection;
namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    [XmlType("UserColumn")]
    public class UserColumnInfo : INotifyPropertyChanged
    {
        private string caption;
        /// <summary>
        /// Readonly, so the handler attached in the constructor stays bound to this one expression
        /// for the object's whole lifetime.
        /// </summary>
        private readonly CustomColumnExpression columnExpression;
        private DisplayFormatTypeExtended displayFormatType;
        private string displayFormatString;
        private bool visible;
        private bool available;
        private string description;
        private readonly UserColumnStyleCollection ccstyles;
        private string styleByColumn;
        /// <summary>
        /// Style aliases of this column and of each column reached through its StyleByColumn chain,
        /// in chain order; computed by the owning collection.
        /// </summary>
        private string[] styleFieldNames;
        /// <summary>
        /// This column's Alias followed by the alias of each column reached through its
        /// StyleByColumn chain, in chain order.
        /// </summary>
        private string[] totalStyleByColumns;

        #region Constructors

        /// <summary>
        /// Strings and both arrays start empty rather than null, so readers of a fresh instance
        /// need no null checks; a new column is available but hidden.
        /// </summary>
        public UserColumnInfo()
        {
            this.caption = String.Empty;
            this.columnExpression = new CustomColumnExpression();
            this.displayFormatType = DisplayFormatTypeExtended.None;
            this.displayFormatString = String.Empty;
            this.visible = false;
            this.available = true;
            this.description = String.Empty;
            this.ccstyles = new UserColumnStyleCollection();
            this.styleByColumn = String.Empty;
            this.styleFieldNames = new string[] { };
            this.totalStyleByColumns = new string[] { };

            // Both subscriptions are made once here; without them, DataExpression, Alias and style
            // edits would not reach binding lists such as UserColumnInfoCollection.
            this.ColumnExpression.PropertyChanged +=
                new PropertyChangedEventHandler(OnColumnExpressionPropertyChanged);
            this.ccstyles.ListChanged += OnStylesListChanged;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies the persisted settings from another column through the public setters, so each
        /// differing value raises its own PropertyChanged. StyleByColumn and the two computed alias
        /// arrays are left unchanged, and columnInfo must not be null.
        /// </summary>
        public void Assign(UserColumnInfo columnInfo)
        {
            this.Caption = columnInfo.Caption;
            this.DataExpression = columnInfo.DataExpression;
            this.Alias = columnInfo.Alias;
            this.DisplayFormatType = columnInfo.DisplayFormatType;
            this.DisplayFormatString = columnInfo.DisplayFormatString;
            // Visible is set before Available, so an unavailable source always leaves this column
            // hidden: the Available setter turns Visible back off.
            this.Visible = columnInfo.Visible;
            this.Available = columnInfo.Available;
            this.Description = columnInfo.Description;
            // Clearing first makes the result match the source's styles instead of appending to
            // the existing ones.
            this.Styles.Clear();
            foreach (UserColumnStyle style in columnInfo.Styles)
                this.Styles.Add(style);
        }

        #endregion

        #region Public Properties

        [XmlAttribute]
        public string Caption
        {
            get { return this.caption; }
            set
            {
                // The comparison skips the event when the same value is assigned again, so bound
                // views are not refreshed for nothing; the other setters follow the same pattern.
                if (value != this.caption)
                {
                    this.caption = value;
                    this.RaiseOnPropertyChanged("Caption");
                }
            }
        }

        [XmlIgnore]
        public CustomColumnExpression ColumnExpression
        {
            get { return this.columnExpression; }
        }

        /// <summary>
        /// Serialized as an attribute in place of the ignored ColumnExpression; on deserialization
        /// the value is written straight into the expression object.
        /// </summary>
        [XmlAttribute]
        public string DataExpression
        {
            get { return this.ColumnExpression.DataExpression; }
            set { this.ColumnExpression.DataExpression = value; }
        }

        [XmlAttribute]
        public string Alias
        {
            get { return this.ColumnExpression.Alias; }
            set { this.ColumnExpression.Alias = value; }
        }

        [XmlIgnore]
        public string[] StyleFieldNames
        {
            get { return this.styleFieldNames; }
            set { this.styleFieldNames = value; }
        }

        /// <summary>
        /// With DefaultValue, XmlSerializer omits the attribute when the value equals the default,
        /// here None.
        /// </summary>
        [XmlAttribute]
        [System.ComponentModel.DefaultValue(DisplayFormatTypeExtended.None)]
        public DisplayFormatTypeExtended DisplayFormatType
        {
            get { return this.displayFormatType; }
            set
            {
                if (value != this.displayFormatType)
                {
                    this.displayFormatType = value;
                    this.RaiseOnPropertyChanged("DisplayFormatType");
                }
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValue("")]
        public string DisplayFormatString
        {
            get { return this.displayFormatString; }
            set
            {
                if (value != this.displayFormatString)
                {
                    this.displayFormatString = value;
                    this.RaiseOnPropertyChanged("DisplayFormatString");
                }
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValue(false)]
        public bool Visible
        {
            get { return this.visible; }
            set
            {
                if (value != this.visible)
                {
                    this.visible = value;
                    this.RaiseOnPropertyChanged("Visible");
                }
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValue(true)]
        public bool Available
        {
            get { return this.available; }
            set
            {
                if (value != this.available)
                {
                    this.available = value;
                    this.RaiseOnPropertyChanged("Available");
                }
                // This check runs even when the value did not change, so setting Available to
                // false always hides the column. Example: with Visible true, setting Available to
                // false raises "Available" and then "Visible".
                if (!this.available)
                    this.Visible = false;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.DefaultValue("")]
        public string Description
        {
            get { return this.description; }
            set
            {
                if (value != this.description)
                {
                    this.description = value;
                    this.RaiseOnPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Get-only; XmlSerializer fills such a collection by adding to it, so deserialized styles
        /// also pass through OnStylesListChanged.
        /// </summary>
        [XmlArray]
        public UserColumnStyleCollection Styles
        {
            get { return this.ccstyles; }
        }

        /// <summary>
        /// Names another column by its Alias. UserColumnInfoCollection follows these links to build
        /// TotalStyleByColumns and StyleFieldNames, and clears the value when the named column is
        /// removed.
        /// </summary>
        [XmlAttribute]
        [System.ComponentModel.DefaultValue("")]
        public string StyleByColumn
        {
            get { return this.styleByColumn; }
            set
            {
                if (value != this.styleByColumn)
                {
                    this.styleByColumn = value;
                    this.RaiseOnPropertyChanged("StyleByColumn");
                }
            }
        }

        [XmlIgnore]
        public string[] TotalStyleByColumns
        {
            get { return this.totalStyleByColumns; }
            set { this.totalStyleByColumns = value; }
        }

        [XmlIgnore]
        public bool HasStyleExpressions
        {
            get { return this.ColumnExpression.HasStyleExpressions; }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Rebuilds first, so listeners of "Styles" already see the new style expressions.
        /// </summary>
        void OnStylesListChanged(object sender, ListChangedEventArgs e)
        {
            this.BuildStyleExpressions();
            this.RaiseOnPropertyChanged("Styles");
        }

        /// <summary>
        /// A style with an empty condition, or whose Properties render to an empty string, adds no
        /// expression; clearing first keeps the expressions matched to the current list.
        /// </summary>
        void BuildStyleExpressions()
        {
            this.ColumnExpression.StyleExpressions.Clear();
            foreach (UserColumnStyle style in this.Styles)
                if (!String.IsNullOrEmpty(style.Condition.Value))
                {
                    string props = style.Properties.ToString();
                    if (!String.IsNullOrEmpty(props))
                        this.ColumnExpression.StyleExpressions.Add(new CustomColumnStyleExpression(style.Condition.Value, props));
                }
        }

        /// <summary>
        /// Delegates to the expression; the collection calls this only for columns that have style
        /// expressions.
        /// </summary>
        public string GetStyleAlias()
        {
            return this.ColumnExpression.GetStyleAlias();
        }

        /// <summary>
        /// The null check skips raising when nobody is subscribed.
        /// </summary>
        void RaiseOnPropertyChanged([Localizable(false)]string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Reports any change inside the expression under one name, which UserColumnInfoCollection
        /// answers by renumbering aliases.
        /// </summary>
        void OnColumnExpressionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaiseOnPropertyChanged("ColumnExpression");
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
