/*
 * Defines the argument and value objects an in-place lookup passes around, plus a helper that
 * presets an OpLookupInPlace from a lookup type. LookupInPlaceCustomValidateValueEventArgs carries
 * typed text in and returns a validity flag and a key. LookupInPlaceValue holds a display text
 * with its object, custom and converted values and its state flags.
 * LookupInPlaceValueChangedEventArgs reports a chosen value, and LookupGetListViewIdEventArgs lets
 * a handler swap the list view id. LookupInPlacePropertyTransporter copies registry values onto
 * the control's properties by name through TypeDescriptor.
 */
using Optima.Common.View;
using System.Windows.Forms;
using System;
using System.ComponentModel;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;

using LookupType = Optima.Common.View.WinForms.Lookups.LookupType;
using OpLookupInPlace = Optima.Common.View.WinForms.Lookups.OpLookupInPlace;
namespace Priteno.Common.View.WinForms.Lookups
{
    /// <summary>
    /// Event Args для CustomValidateValue
    /// </summary>
    public class LookupInPlaceCustomValidateValueEventArgs : System.EventArgs
    {
        /// <summary>
        /// Validation starts as failed with no key, so a handler that accepts the text must set
        /// both Valid and Key.
        /// </summary>
        private string _displayValue;
        private bool _valid;
        private object _key;

        /// <summary>
        /// Создает новый экземпляр CustomValidateValueEventArgs
        /// </summary>
        /// <param name="displayValue">Значение для проверки</param>
        public LookupInPlaceCustomValidateValueEventArgs(string displayValue)
            : base()
        {
            _displayValue = string.Empty;
            _valid = false;
            _key = null;

            // The string.Empty default set above is replaced at once, so a null displayValue stays
            // null. CanPerformLookup starts true.
            this._displayValue = displayValue;
            this.CanPerformLookup = true;
        }

        /// <summary>
        /// Значение для проверки
        /// </summary>
        public string DisplayValue
        {
            get { return _displayValue; }
            set { _displayValue = value; }
        }

        /// <summary>
        /// Признак прошедшего проверку значения
        /// </summary>
        public bool Valid
        {
            get { return _valid; }
            set { _valid = value; }
        }

        /// <summary>
        /// Ключ найденного объекта
        /// </summary>
        public object Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public bool CanPerformLookup { get; set; }
    }


    /// <summary>
    /// Класс - описатель значения результата встроенного справочника
    /// </summary>
    public class LookupInPlaceValue
    {
        #region Поля
        private string _displayValue;
        private object _customValue;
        private object _objValue;
        private bool _valid;
        private bool _convert;
        private object _convertedValue;
        private bool _inactive;
        private bool _saved;
        #endregion

        #region Конструкторы

        /// <summary>
        /// A new value starts as valid, to be converted, active and unsaved, with empty display
        /// text and no attached objects. CanPerformLookup starts true.
        /// </summary>
        public LookupInPlaceValue()
            : base()
        {
            this._displayValue = string.Empty;
            this._customValue = null;
            this._objValue = null;
            this._valid = true;
            this._convert = true;
            this._convertedValue = null;
            this._inactive = false;
            this._saved = false;
            this.CanPerformLookup = true;
        }

        /// <summary>
        /// Uses the same defaults as the parameterless constructor, except that the display text is
        /// the given string, even when that string is null.
        /// </summary>
        public LookupInPlaceValue(string displayValue)
            : base()
        {
            this._displayValue = string.Empty;
            this._customValue = null;
            this._objValue = null;
            this._valid = true;
            this._convert = true;
            this._convertedValue = null;
            this._inactive = false;
            this._saved = false;
            this._displayValue = displayValue;
            this.CanPerformLookup = true;
        }

        #endregion

        #region Проперти
        /// <summary>
        /// Значения для отображения
        /// </summary>
        public string DisplayValue
        {
            get { return _displayValue; }
            set { _displayValue = value; }
        }

        /// <summary>
        /// Пользовательское значение
        /// </summary>
        public object CustomValue
        {
            get { return _customValue; }
            set { _customValue = value; }
        }

        /// <summary>
        /// Объект-значение
        /// </summary>
        public object ObjValue
        {
            get { return _objValue; }
            set { _objValue = value; }
        }

        /// <summary>
        /// Признак правильности
        /// </summary>
        public bool Valid
        {
            get { return _valid; }
            set { _valid = value; }
        }

        /// <summary>
        /// Признак преобразования
        /// </summary>
        public bool Convert
        {
            get { return _convert; }
            set { _convert = value; }
        }

        /// <summary>
        /// Independent of Convert: setting one never changes the other.
        /// </summary>
        public object ConvertedValue
        {
            get { return _convertedValue; }
            set { _convertedValue = value; }
        }

        /// <summary>
        /// Признак неактивности объекта-значения
        /// </summary>
        public bool Inactive
        {
            get { return _inactive; }
            set { _inactive = value; }
        }

        /// <summary>
        /// Признак сохранения
        /// </summary>
        public bool Saved
        {
            get { return _saved; }
            set { _saved = value; }
        }

        public bool CanPerformLookup { get; set; }

        #endregion
    }

    /// <summary>
    /// EventArgs для ValueChanged
    /// </summary>
    public class LookupInPlaceValueChangedEventArgs : System.EventArgs
    {
        #region Поля
        /// <summary>
        /// Value, ValueProperty and WasSaved are fixed by the constructor and have no setters. Only
        /// Valid can change; it starts true, so a handler can mark the choice invalid.
        /// </summary>
        private object _value;
        private string _valueProperty;
        private bool _valid;
        private bool _wasSaved;
        #endregion

        #region Конструктор

        /// <summary>
        /// Создает объект-описатель события с переданными значениями Value и ValueProperty
        /// </summary>
        /// <param name="value">Объект-значение</param>
        /// <param name="valueProperty">Имя свойства настроек - обычно name_</param>
        public LookupInPlaceValueChangedEventArgs(object value, string valueProperty, bool wasSaved)
            : base()
        {
            _value = null;
            _valueProperty = string.Empty;
            _valid = true;
            _wasSaved = false;
            this._value = value;
            this._valueProperty = valueProperty;
            this._wasSaved = wasSaved;
        }

        #endregion

        #region Проперти

        /// <summary>
        /// Объект-значение
        /// </summary>
        public object Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Имя свойства, по которому считается значение - обычно name_
        /// </summary>
        public string ValueProperty
        {
            get { return _valueProperty; }
        }

        /// <summary>
        /// Признак корректности выбора
        /// </summary>
        public bool Valid
        {
            get { return _valid; }
            set { _valid = value; }
        }

        public bool WasSaved
        {
            get { return _wasSaved; }
        }
        #endregion
    }

    /// <summary>
    /// ListViewId has a setter, so a handler can replace the view id given at construction.
    /// DisplayValue keeps the text passed in and is read-only.
    /// </summary>
    public class LookupGetListViewIdEventArgs : System.EventArgs
    {
        private ViewId _listViewId;
        private readonly string _displayValue;

        public LookupGetListViewIdEventArgs(ViewId listViewId, string displayValue)
        {
            this._listViewId = listViewId;
            this._displayValue = displayValue;
        }

        public ViewId ListViewId
        {
            get { return _listViewId; }
            set { _listViewId = value; }
        }

        public string DisplayValue
        {
            get { return _displayValue; }
        }
    }
}

namespace Priteno.Common.View.WinForms.Lookups
{
    /// <summary>
    /// Stateless static helper. Because it is internal, only code in this assembly can call it.
    /// </summary>
    internal class LookupInPlacePropertyTransporter
    {
        public static void ApplyLookupType(OpLookupInPlace target, LookupType type)
        {
            // None (no type set) leaves the target untouched. Every other type overwrites all visible
            // column properties, even ones already set.
            if (type != LookupType.None)
                foreach (string name in LookupConfig.LookupRegistry.GetVisibleColumnNames())
                {
                    // Each visible column name is both the registry key for this type and the name
                    // of the control property that receives the value. Example: if the registry
                    // gives value V under name N for this type, target.N becomes V.
                    CopyProperty(target, name, LookupConfig.LookupRegistry.GetLookupValue(type, name));
                }
        }

        private static void CopyProperty(OpLookupInPlace target, string name, object value)
        {
            // The property is found by name at run time, so the names can come from the registry
            // as plain strings. Every name must match a property of the target; otherwise the
            // descriptor is null and the next line throws NullReferenceException. The value must
            // already be of the property's type, because PropertyDescriptor.SetValue does no
            // conversion.
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(target)[name];
            descriptor.SetValue(target, value);
        }
    }
}
