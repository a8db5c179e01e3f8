/*
 * Event data for handlers that validate a value entered in a list column. The item, column, value,
 * editor and a modified flag are fixed at construction. Handlers report back through Valid, which
 * starts true, ErrorText, which starts empty, ErrorType and a free Tag.
 */
using DevExpress.XtraEditors;
using System;

namespace Optima.Common.View.WinForms.Controls
{
    public class ValidateListColumnValueEventArgs : EventArgs
    {
        private readonly object _item;
        private string _errorText = string.Empty;
        private bool _valid = true;
        private readonly IListColumn _column;
        private readonly object _value;
        private readonly BaseEdit _editor;
        private DevExpress.XtraEditors.DXErrorProvider.ErrorType _errorType;
        private object _tag;
        private bool _modified = false;

        /// <summary>
        /// The modified argument defaults to false when the caller omits it.
        /// </summary>
        public ValidateListColumnValueEventArgs(object item, IListColumn column, object value, BaseEdit editor, bool modified = false)
        {
            _item = item;
            _column = column;
            _value = value;
            _editor = editor;
            _modified = modified;
        }

        public IListColumn Column => _column;

        public object Value => _value;

        public object Item => _item;

        public string ErrorText 
        { 
            get => _errorText; 
            set => _errorText = value; 
        }

        public DevExpress.XtraEditors.DXErrorProvider.ErrorType ErrorType
        {
            get => _errorType;
            set => _errorType = value;
        }

        public bool Valid 
        { 
            get => _valid; 
            set => _valid = value; 
        }

        public BaseEdit Editor => _editor;

        public object Tag
        { 
            get => _tag; 
            set => _tag = value; 
        }

        /// <summary>
        /// Read-only; only the constructor sets it.
        /// </summary>
        public bool Modified => _modified;
    }
}
