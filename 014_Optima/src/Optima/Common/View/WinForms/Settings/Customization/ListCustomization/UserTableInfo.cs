/*
 * Describes a user-defined table joined into a query, and keeps a ready LEFT OUTER JOIN clause in
 * step with its settings. Each real change to Index, Name or JoinCondition first rebuilds
 * FullExpression and then raises PropertyChanged. The table alias is "Usr" followed by the index
 * converted to letters by LetterIndexHelper. Index, Name and JoinCondition are stored as XML
 * attributes of a UserTable element.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    [XmlType("UserTable")]
    public class UserTableInfo : INotifyPropertyChanged
    {
        private int index;
        /// <summary>
        /// Holds the index from before the most recent actual change, as returned by
        /// GetPreviousIndex.
        /// </summary>
        private int previousIndex;
        
        /// <summary>
        /// Becomes true only when Index is set to a value different from the current one; setting 0
        /// on a new instance leaves it false.
        /// </summary>
        private bool isIndexSet;
        private string name;
        private string joinCondition;
        private string fullExpression;


        [XmlAttribute]
        public int Index
        {
            get { return index; }
            set
            {
                // Assigning the same value does nothing, so no rebuild happens and no event is
                // raised.
                if (value != index)
                {
                    previousIndex = index;
                    index = value;
                    isIndexSet = true;
                    CreateFullExpression();
                    OnPropertyChanged("Index");
                }
            }
        }


        internal int GetPreviousIndex()
        {
            return previousIndex;
        }

        
        [XmlIgnore]
        public bool IndexSet
        {
            get { return isIndexSet; }
        }

        
        [XmlAttribute]
        public string Name
        {
            get { return name; }
            set
            {
                if (value != name)
                {
                    name = value;
                    CreateFullExpression();
                    OnPropertyChanged("Name");
                }
            }
        }


        [XmlAttribute]
        public string JoinCondition
        {
            get { return joinCondition; }
            set
            {
                if (value != joinCondition)
                {
                    joinCondition = value;
                    CreateFullExpression();
                    OnPropertyChanged("JoinCondition");
                }
            }
        }

        
        public string FullExpression
        {
            get { return fullExpression; }
        }


        /// <summary>
        /// Copies values through the setters, so each changed value rebuilds the expression and
        /// raises its event. Passing false keeps this instance's own index and alias.
        /// </summary>
        public void Assign(UserTableInfo tableInfo, bool assignIndex)
        {
            Name = tableInfo.Name;
            JoinCondition = tableInfo.JoinCondition;
            if (assignIndex)
                Index = tableInfo.Index;
        }


        public UserTableInfo()
        {
            index = 0;
            previousIndex = 0;
            isIndexSet = false;
            name = String.Empty;
            joinCondition = String.Empty;
            // The expression stays empty until a property first changes, because the constructor
            // does not build it.
            fullExpression = String.Empty;
        }


        #region Private methods

        private string GetColumnFunctionIndex()
        {
            return LetterIndexHelper.ConvertToLetters(index);
        }


        private void OnPropertyChanged([Localizable(false)] string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        private void CreateFullExpression()
        {
            // With Name T, JoinCondition C and an index that converts to letters L, the result is
            // "LEFT OUTER JOIN T AS UsrL ON C".
            fullExpression = String.Format("LEFT OUTER JOIN {0} AS Usr{1} ON {2}",
                this.Name,
                this.GetColumnFunctionIndex(),
                this.JoinCondition);
        }
        
        #endregion


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
