/*
 * Event data describing a list column value that failed validation. The constructor copies the
 * column, item, value, error text and tag from a ValidateListColumnValueEventArgs and adds the
 * control's validity and its parent control. Later reassignments on the source args are not
 * reflected here. Only Tag can be changed afterwards.
 */
using System;

namespace Optima.Common.View.WinForms.Controls
{
    public class InvalidColumnValueEventArgs : EventArgs
    {
        #region Private fields

        private object m_Item;
        private IListColumn m_Column;
        private object m_Value;
        /// <summary>
        /// Overwritten by the constructor with args.ErrorText, so it is empty only if that was.
        /// </summary>
        private string m_ErrorText = string.Empty;
        private System.Windows.Forms.Control m_ParentControl;
        /// <summary>
        /// Overwritten by the constructor with the passed controlValid.
        /// </summary>
        private bool m_ControlValid= true;
        private object m_Tag;

        #endregion

        #region .ctor

        public InvalidColumnValueEventArgs(
            ValidateListColumnValueEventArgs args,
            bool controlValid,
            System.Windows.Forms.Control parentControl)
        {
            m_Column = args.Column;
            m_Item   = args.Item;
            m_Value  = args.Value;
            m_ErrorText = args.ErrorText;
            m_Tag = args.Tag;
            m_ParentControl= parentControl;
            this.m_ControlValid = controlValid;
        }

        #endregion


        #region Public properties

        public IListColumn Column
        {
            get
            {
                return m_Column;
            }
        }

        public object Value
        {
            get
            {
                return m_Value;
            }
        }

        public object Item
        {
            get
            {
                return m_Item;
            }
        }

        public string ErrorText
        {
            get
            {
                return m_ErrorText;
            }
        }

        public bool ControlValid
        {
            get
            {
                return this.m_ControlValid;
            }
        }

        public System.Windows.Forms.Control ParentControl
        {
            get
            {
                return this.m_ParentControl;
            }
        }

        /// <summary>
        /// The only settable member, letting handlers attach their own data.
        /// </summary>
        public object Tag
        {
            get
            {
                return m_Tag;
            }
            set
            {
                m_Tag = value;
            }
        }

        #endregion
    }
}
