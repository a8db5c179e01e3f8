using ErrorTextHelper = Priteno.Common.View.WinForms.Controls.ErrorTextHelper;
using LookupInPlaceValue = Priteno.Common.View.WinForms.Lookups.LookupInPlaceValue;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.Accessibility;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraEditors.Repository;
    using Optima.Common.View.WinForms.Components;
    using Optima.Common.View.WinForms.Lookups;

    /// <summary>
    /// Репозиторий редактора InPlaceEdit.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class OpLookupInPlaceEditRepositoryItem : RepositoryItemButtonEdit, IGridColumnRepositoryItem
    {
        #region Поля (Private Fields)

        private readonly OpLookupInPlace lookupInPlace;
        private ContainerControl containerControl;
        private readonly ErrorTextHelper errorTextHelper;
        /// <summary>
        /// This counts ResetEvents calls made while the lookup is in lookup mode. See ResetEvents.
        /// </summary>
        private int closedCounter;
        private IBestFittableGridColumn columnForBestFit;

        #endregion

        #region Конструкторы (Constructors)

        /// <summary>
        /// Инициализирует репозиторий редактора <see cref="OpLookupInPlaceEdit"/>
        /// </summary>
        static OpLookupInPlaceEditRepositoryItem()
        {
            // Registration runs once per AppDomain, the first time this type is used. Each direct
            // call to Register adds another EditorClassInfo entry.
            Register();
        }

        /// <summary>
        /// Инициализирует репозиторий редактора <see cref="OpLookupInPlaceEdit"/>
        /// </summary>
        public OpLookupInPlaceEditRepositoryItem()
        {
            lookupInPlace = null;
            closedCounter = 0;
            columnForBestFit = null;
            CanPerformLookup = true;

            errorTextHelper = new ErrorTextHelper(this);
            lookupInPlace = new OpLookupInPlace();
            // DisplayText matches the DefaultValue on ExportMode, so the designer does not
            // serialize the default.
            ExportMode = ExportMode.DisplayText;
        }

        #endregion

        #region Методы (Methods)

        /// <summary>
        /// Выполняет установку и снятие обработчиков событий.
        /// </summary>
        protected override void OnOwnerEditChanged()
        {
            base.OnOwnerEditChanged();
            // After the owner editor changes, the error-text helper re-attaches its handlers to
            // the new owner.
            errorTextHelper.Retatch();
        }

        /// <summary>
        /// Выполняет создание свойств маски.
        /// </summary>
        /// <returns>
        /// Объект, содержащий свойства маски ввода.
        /// </returns>
        protected override MaskProperties CreateMaskProperties()
        {
            return new OpMaskProperties();
        }

        /// <summary>
        /// Регистрирует редактор в реестре.
        /// </summary>
        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(
                new EditorClassInfo("OpLookupInPlaceEdit", typeof(OpLookupInPlaceEdit), typeof(OpLookupInPlaceEditRepositoryItem),
                    typeof(OpButtonEditViewInfo), new OpButtonEditPainter(), true, EditImageIndexes.ButtonEdit, typeof(ButtonEditAccessible)));
        }

        /// <summary>
        /// Применяет значение поиска: проверяет его и при необходимости выполняет поиск.
        /// </summary>
        /// <param name="lookupValue">Значение поиска.</param>
        internal void ApplyLookupValue(LookupInPlaceValue lookupValue)
        {
            // Convert is set before validation, for every value passed in.
            lookupValue.Convert = true;

            CanPerformLookup = lookupValue.CanPerformLookup;
            // Empty display text clears the object value without validating. Non-empty text that
            // fails validation starts a lookup, but only when the value allows it.
            if (!string.IsNullOrEmpty(lookupValue.DisplayValue))
            {
                lookupInPlace.ValidateLookupValue(lookupValue);
                if (!lookupValue.Valid && lookupValue.CanPerformLookup)
                {
                    PerformLookupFromOwner();
                }
            }
            else
            {
                lookupValue.ObjValue = null;
            }
        }

        /// <summary>
        /// Передает значение поиска объекту поиска для преобразования.
        /// </summary>
        /// <param name="lookupValue">Значение поиска.</param>
        internal void ApplyValueToLookup(LookupInPlaceValue lookupValue)
        {
            lookupInPlace.ConvertLookupValue(lookupValue);
        }
        #endregion

        #region Свойства (Properties)

        /// <summary>
        /// Возвращает имя типа редактора
        /// </summary>
        public override string EditorTypeName
        {
            get { return "OpLookupInPlaceEdit"; }
        }

        /// <summary>
        /// Возвращает или задает режим экспорта значения редактора.
        /// </summary>
        [DefaultValue(ExportMode.DisplayText)]
        public override ExportMode ExportMode
        {
            get { return base.ExportMode; }
            set { base.ExportMode = value; }
        }

        /// <summary>
        /// Возвращает объект поиска, связанный с редактором
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public OpLookupInPlace Lookup
        {
            get { return lookupInPlace; }
        }

        /// <summary>
        /// Устанавливает сайт <see cref="Component"/> 
        /// </summary>
        public override System.ComponentModel.ISite Site
        {
            get
            {
                return base.Site;
            }

            set
            {
                base.Site = value;
                // Setting the site also resolves the container control and passes it on to the
                // lookup object.
                ContainerControl = ContainerControlFinder.GetContainerControl(value);
            }
        }

        /// <summary>
        /// Возвращает или задает <see cref="ContainerControl">родительский компонент</see> редактора.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContainerControl ContainerControl
        {
            get { return containerControl; }
            set
            {
                containerControl = value;
                lookupInPlace.ContainerControl = value;
            }
        }

        /// <summary>
        /// Позволяет выполнить копирование объекта
        /// </summary>
        /// <param name="item">Страый объект</param>
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);

            // The lookup settings are copied inside BeginUpdate/EndUpdate, after the base
            // properties, so their change notifications are batched.
            BeginUpdate();
            try
            {
                var source = item as OpLookupInPlaceEditRepositoryItem;
                Lookup.Assign(source.Lookup);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Сбрасывает обработчики событий объекта поиска.
        /// </summary>
        public override void ResetEvents()
        {
            base.ResetEvents();

            // Outside lookup mode, the lookup's events are disposed on every reset. In lookup
            // mode, the first reset is only counted and the second one disposes them, so the
            // events survive one reset while a lookup is open.
            if (!lookupInPlace.LookupMode)
            {
                Lookup.DisposeEvents();
                closedCounter = 0;
            }
            else
            {
                if (closedCounter == 0)
                {
                    closedCounter++;
                    return;
                }
                else
                {
                    Lookup.DisposeEvents();
                    closedCounter = 0;
                }
            }
        }

        /// <summary>
        /// Проверяет, нужны ли нам определенный ключ.
        /// </summary>
        /// <param name="keyData">Данные ключа для проверки.</param>
        /// <returns>истинно, если введенный ключ.</returns>
        public override bool IsNeededKey(Keys keyData)
        {
            // The editor keeps Enter when the value is empty, or when it was modified and fails
            // validation. Any other key, or no owner editor, goes to the base decision.
            if (keyData == Keys.Enter && OwnerEdit != null)
            {
                object editValue = OwnerEdit.EditValue;
                if (IsEditValueNull(editValue) || (OwnerEdit.IsModified && !IsValidEditValue(editValue)))
                {
                    return true;
                }
            }

            return base.IsNeededKey(keyData);
        }

        bool IsEditValueNull(object editValue)
        {
            // Null, the empty string, a boxed int 0 and DBNull all count as empty. 0.Equals only
            // matches Int32, so 0L or 0m do not count as empty.
            return editValue == null || string.Empty.Equals(editValue) || 0.Equals(editValue) || DBNull.Value.Equals(editValue);
        }

        bool IsValidEditValue(object editValue)
        {
            var aString = editValue as string;
            // Only non-empty strings are validated, and only when non-existing values are not
            // accepted; every other value counts as valid. Validation also updates
            // CanPerformLookup.
            if (!string.IsNullOrEmpty(aString) && !GetAcceptNonExistingValues())
            {
                var InPlaceValue = new LookupInPlaceValue(aString);
                lookupInPlace.ValidateLookupValue(InPlaceValue);
                CanPerformLookup = InPlaceValue.CanPerformLookup;
                return InPlaceValue.Valid;
            }

            return true;
        }

        /// <summary>
        /// Возвращает текст, который должен отображаться в поле редактирования.
        /// </summary>
        /// <param name="format">Сохраняет форматирование объекта.</param>
        /// <param name="editValue">Значение поля ввода.</param>
        /// <returns>Текст, отображаемый редактором.</returns>
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            // The format argument is ignored. The display text comes only from the lookup object.
            return lookupInPlace.ResolveDisplayText(editValue);
        }

        /// <summary>
        /// Получает или задает значение, указывающее допустимо ли выполнение поиска.
        /// </summary>
        public bool CanPerformLookup { get; set; }

        /// <summary>
        /// Возвращает клавишу, ожидающую обработки объектом поиска.
        /// </summary>
        internal Keys GetLookupKeyCode()
        {
            return lookupInPlace.GetPendingKeys();
        }

        /// <summary>
        /// Задает клавишу, ожидающую обработки объектом поиска.
        /// </summary>
        internal void SetLookupKeyCode(Keys keys)
        {
            lookupInPlace.SetPendingKeys(keys);
        }

        /// <summary>
        /// Возвращает значение, указывающее допустимо ли вводить несуществующие значения
        /// </summary>
        internal bool GetAcceptNonExistingValues()
        {
            return lookupInPlace.AcceptNonExistingValues;
        }

        /// <summary>
        /// Получает или задает объект наиболее подходящего столбца сетки.
        /// </summary>
        IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit
        {
            get { return columnForBestFit; }
            set { columnForBestFit = value; }
        }

        /// <summary>
        /// Обработчик нажатия кнопки
        /// </summary>
        protected override void RaiseButtonClick(ButtonPressedEventArgs e)
        {
            // The base click event is raised before the lookup starts.
            base.RaiseButtonClick(e);
            PerformLookupFromOwner();
        }

        /// <summary>
        /// Проводит поиск и вывод значения по нажатию кнопки.
        /// </summary>
        internal void PerformLookupFromOwner()
        {
            Control parent = null;

            // No lookup starts without an owner editor or while one is already in lookup mode. The
            // lookup is parented to the owner editor's parent control.
            if (OwnerEdit != null && !lookupInPlace.LookupMode)
            {
                parent = OwnerEdit.Parent;
                lookupInPlace.PerformLookup(parent, OwnerEdit.EditValue);
            }
        }

        #endregion

    }
}
