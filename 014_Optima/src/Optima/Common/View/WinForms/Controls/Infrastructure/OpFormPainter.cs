using OpFormCustomCaptionButtonCollection = Priteno.Common.View.WinForms.Controls.Infrastructure.OpFormCustomCaptionButtonCollection;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Skins;
    using DevExpress.Skins.XtraForm;
    using DevExpress.Utils;
    using DevExpress.Utils.Drawing;
    using Optima.Common.Helpers;
    using Optima.Common.View.WinForms.WinApi;
    using NativeMethods = DevExpress.Utils.Drawing.Helpers.NativeMethods;

    /// <summary>
    /// Реализует механизм перерисовки закладки формы.
    /// </summary>
    public class OpFormPainter : FormPainter
    {
        #region Поля (Private Fields)

        private readonly OpForm form;
        private readonly OpFormCaptionCustomButtonSkinPainter customButtonPainter;
        private readonly OpFormCustomCaptionButtonCollection customButtons;

        /// <summary>
        /// customPressedButton is the custom button under a held mouse button, and customHotButton
        /// is the one under the cursor. customMouseDown records whether the latest mouse-down hit
        /// any caption button.
        /// </summary>
        private OpFormCustomCaptionButton customPressedButton;
        private OpFormCustomCaptionButton customHotButton;
        private bool customMouseDown;

        #endregion

        #region Конструкторы (Constructors)

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="OpFormPainter"/>.
        /// </summary>
        /// <param name="owner">Объект управления, для которого необходимо провести отрисовку заголовка окна.</param>
        /// <param name="provider">Поставщик настроек внешнего вида.</param>
        /// <param name="customCaptionButtonCollection">Коллекция кастомных кнопок заголовка окна.</param>
        public OpFormPainter(OpForm owner, ISkinProvider provider, OpFormCustomCaptionButtonCollection customCaptionButtonCollection)
            : base(owner, provider)
        {
            customPressedButton = null;
            customHotButton = null;
            customMouseDown = false;

            this.form = owner;
            customButtons = customCaptionButtonCollection;
            customButtonPainter = new OpFormCaptionCustomButtonSkinPainter(this);
            // Any change to the button collection repaints the non-client area. Dispose removes
            // this handler again.
            customCaptionButtonCollection.CollectionChanged += OnCollectionChanged;
        }

        #endregion

        #region Свойства (Properties)

        ///<summary>
        ///Gets the caption panel's height.
        ///</summary>
        ///<value>The caption panel's height in pixels.</value>
        public int CaptionHeight
        {
            get { return CaptionBounds.Height; }
        }

        #endregion

        #region Методы (Methods)

        /// <summary>
        /// Отображает кнопки заголовка формы.
        /// </summary>
        /// <param name="cache"></param>
        /// <param name="useClip"></param>
        public override void DrawButtons(GraphicsCache cache, bool useClip)
        {
            // Standard buttons are always updated and drawn. Custom buttons are drawn only in the
            // Normal window state, and after the standard ones, because their state depends on
            // HotButton.
            CalcStandardButtonStates();
            Buttons.Draw(cache, ButtonPainter, useClip);

            if (AllowCustomButtons)
            {
                CalcCustomButtonStates();
                CustomButtons.Draw(cache, CustomButtonPainter, useClip);
            }
        }

        /// <summary>
        /// Устанавливает состояние (тип) кастомных кнопок заголовка формы.
        /// </summary>
        private void CalcCustomButtonStates()
        {
            foreach (OpFormCustomCaptionButton button in CustomButtons)
            {
                button.State = CalcButtonState(button);
            }
        }

        /// <summary>
        /// Устанавливает состояние (тип) стандартных кнопок заголовка формы.
        /// </summary>
        private void CalcStandardButtonStates()
        {
            foreach (FormCaptionButton button in Buttons)
            {
                // Each button's action is refreshed from the window handle before its state is
                // computed.
                button.UpdateAction(Handle);
                button.State = CalcButtonState(button);
            }

            // These run after the loop, so the Maximize/Restore action and the Close button's
            // inactive flag override what the loop set.
            RefreshMaximizeRestoreCaptionButton();
            RefreshCloseButton();
        }

        /// <summary>
        /// Определяет состояние (тип) кастомной кнопки заголовка формы (активна/не активна, нажата/не нажата).
        /// </summary>
        /// <param name="button">Кастомная кнопка, для которой нужно определить состояние.</param>
        /// <returns>Состояние кастомной кнопки.</returns>
        protected ObjectState CalcButtonState(OpFormCustomCaptionButton button)
        {
            ObjectState state = 0;

            // Inactive covers both an inactive window and a disabled button. An inactive button is
            // never Hot or Pressed.
            button.Inactive = !IsWindowActive || !button.Enabled;

            // A custom button is hot only while no standard button is hot. Pressed is set only
            // together with Hot, so a held button shows as unpressed once the cursor leaves it.
            if (!button.Inactive
                && HotButton == FormCaptionButtonKind.None
                && button == CustomHotButton)
            {
                state |= ObjectState.Hot;

                if (button == CustomPressedButton)
                {
                    state |= ObjectState.Pressed;
                }
            }

            return state;
        }

        /// <summary>
        /// Получает или задает нажатие кнопки.
        /// </summary>
        protected OpFormCustomCaptionButton CustomPressedButton
        {
            get { return customPressedButton; }
            private set
            {
                // The button area is repainted only when the pressed button actually changes, so
                // repeated assignments cost nothing.
                if (customPressedButton != value)
                {
                    customPressedButton = value;
                    RedrawButtons();
                }
            }
        }

        /// <summary>
        /// Получает или задает активность кнопки.
        /// </summary>
        protected OpFormCustomCaptionButton CustomHotButton
        {
            get { return customHotButton; }
            private set
            {
                // The button area is repainted only when the hot button actually changes.
                if (customHotButton != value)
                {
                    customHotButton = value;
                    RedrawButtons();
                }
            }
        }

        /// <summary>
        /// Определяет, может ли быть выполнено отображение кнопки (не Max, не Min, не None).
        /// </summary>
        protected bool AllowCustomButtons
        {
            // In the maximized or minimized state, custom buttons are neither laid out nor drawn.
            get { return form.WindowState == FormWindowState.Normal; }
        }

        /// <summary>
        /// Предоставляет элемент отображения кастомных кнопок в заголовке формы, соответствующих темам.
        /// </summary>
        protected OpFormCaptionCustomButtonSkinPainter CustomButtonPainter
        {
            get { return customButtonPainter; }
        }

        /// <summary>
        /// Получает коллекцию кнопок в заголовке формы.
        /// </summary>
        protected OpFormCustomCaptionButtonCollection CustomButtons
        {
            get { return customButtons; }
        }

        /// <summary>
        /// Корректирует область значений заголовка формы.
        /// </summary>
        protected override void CheckReady()
        {
            // The layout is computed once, until IsReady is cleared. The custom-button adjustment
            // runs after the base layout because it needs CaptionBounds, TextBounds and the
            // standard button bounds.
            if (!IsReady)
            {
                base.CheckReady();

                if (IsDrawCaption && AllowCustomButtons)
                {
                    // Custom buttons are placed in the caption area to the left of the standard
                    // buttons. The Close button bounds are the anchor, or Rectangle.Empty when
                    // there is no Close button.
                    Rectangle customButtonsBounds = CustomButtons.CalcBounds(null, CustomButtonPainter, GetButtonsBounds(), Buttons[FormCaptionButtonKind.Close]?.Bounds ?? Rectangle.Empty);

                    Rectangle textBounds = TextBounds;
                    // The caption text area becomes the overlap between the base text area and the
                    // rectangle returned for the custom buttons.
                    textBounds.Intersect(customButtonsBounds);

                    // When the result is empty, the base text area is kept. The write goes to
                    // FormPainter's private textBounds field and depends on that field name.
                    if (!customButtonsBounds.IsEmpty)
                    {
                        ReflectionHelper.SetField(typeof(FormPainter), this, "textBounds", textBounds);
                    }
                }
            }
        }

        /// <summary>
        /// Вычисляет положение элементов управления в заголовке по умолчанию.
        /// </summary>
        /// <returns>Структура, определяющая положение элементов управления в заголовке по умолчанию.</returns>
        private Rectangle GetButtonsBounds()
        {
            Rectangle buttonArea = GetCaptionClient(CaptionBounds);

            // A zoomed window loses the skin's zoomed margins. For example, an area at X 0 with
            // width 800 and margins 8 and 8 becomes X 8 with width 784.
            if (NativeMethods.IsZoomed(Handle))
            {
                SkinPaddingEdges zoomedMargins = GetZoomedMargins();
                buttonArea.X += zoomedMargins.Left;
                buttonArea.Width -= zoomedMargins.Width;
            }

            // The standard buttons' width is taken off the right side. For example, 784 minus 120
            // leaves 664 pixels for custom buttons.
            return new Rectangle(buttonArea.X,
                buttonArea.Y,
                buttonArea.Width - Buttons.ButtonsBounds.Width,
                buttonArea.Height);
        }

        /// <summary>
        /// Обновляет доступность кнопки закрытия формы.
        /// </summary>
        private void RefreshCloseButton()
        {
            if (Buttons[FormCaptionButtonKind.Close] is FormCaptionButton closeButton)
            {
                closeButton.Inactive = !form.CloseBox;
            }
        }

        /// <summary>
        /// Обновляет действие кнопки развертывания/восстановления формы.
        /// </summary>
        private void RefreshMaximizeRestoreCaptionButton()
        {
            if (Buttons[FormCaptionButtonKind.Maximize] is FormCaptionButton maximizeButton)
            {
                // This writes FormCaptionButton's private action field so the button follows
                // RealWindowState, and it depends on that field name.
                ReflectionHelper.SetField(typeof(FormCaptionButton), maximizeButton, "action", GetMaximizeButtonType());
            }
        }

        /// <summary>
        /// Получить тип отображения кнопки максимизации
        /// </summary>
        /// <returns>Действие кнопки максимизации в зависимости от состояния окна.</returns>
        private FormCaptionButtonAction GetMaximizeButtonType()
        {
            return form.RealWindowState == FormWindowState.Maximized 
                ? FormCaptionButtonAction.Restore 
                : FormCaptionButtonAction.Maximize;
        }

        /// <summary>
        /// Выполняет делегирование работы.
        /// </summary>
        /// <param name="msg">Информация о том, что случилось в окне</param>
        /// <returns>True - сообщение перехвачено сейчас, false - продолжить перехват</returns>
        public override bool DoWndProc(ref Message msg)
        {
            // The base handling runs first. Its result is kept unless a case below overrides it.
            var result = base.DoWndProc(ref msg);

            var message = (WindowsMessages)msg.Msg;
            switch (message)
            {
                case WindowsMessages.WM_CAPTURECHANGED:
                    if (IsAllowNCDraw)
                    {
                        // For WM_CAPTURECHANGED, LParam is the window gaining capture. When
                        // capture moves to another window, no custom button may stay pressed or
                        // hot.
                        if (msg.LParam != Handle)
                        {
                            CustomPressedButton = CustomHotButton = null;
                        }
                    }

                    break;
                case WindowsMessages.WM_NCLBUTTONDBLCLK:
                    // Caption buttons are hit-tested as HTCAPTION, so a double-click on one would
                    // otherwise reach default caption handling, which maximizes or restores the
                    // window. After a mouse-down on a button, the double-click is marked handled
                    // with result 0.
                    if (IsAllowButtonMessages && customMouseDown)
                    {
                        msg.Result = IntPtr.Zero;
                        result = true;
                    }

                    break;
            }

            return result;
        }

        /// <summary>
        /// Возвращает информацию о всплывающей подсказке кнопки заголовка формы.
        /// </summary>
        /// <param name="e">Информация о событии мыши.</param>
        /// <returns>Информация о всплывающей подсказке кнопки заголовка формы.</returns>
        private ToolTipControlInfo GetToolTipControlInfo(MouseEventArgs e)
        {
            // A standard button takes precedence over a custom one. An empty tooltip from either
            // falls back to the form's caption text, with the form as the hint object.
            var button = Buttons.GetButton(e);
            var customButton = CustomButtons.GetButton(e);
            string toolTip = null;
            object toolTipObject = form;

            if (button != null)
            {
                toolTip = GetButtonToolTip(button);
                toolTipObject = button;
            }
            else if (customButton != null)
            {
                toolTip = customButton.ToolTip;
                toolTipObject = customButton;
            }

            if (string.IsNullOrEmpty(toolTip))
            {
                toolTip = form.Text;
                toolTipObject = form;
            }

            return new ToolTipControlInfo(toolTipObject, toolTip);
        }

        /// <summary>
        /// Получает описание тултипа кнопки.
        /// </summary>
        /// <param name="button">Объект кнопки.</param>
        /// <returns>Текст всплывающей подсказки кнопки.</returns>
        private string GetButtonToolTip(FormCaptionButton button)
        {
            // Actions not listed here return an empty string, which makes the caller show the form
            // caption instead.
            switch (button.Action)
            {
                case FormCaptionButtonAction.Minimize:
                case FormCaptionButtonAction.Iconic:
                    return ViewResources.OpFormResources.MinimizeButtonTooltip;

                case FormCaptionButtonAction.Maximize:
                    return ViewResources.OpFormResources.MaximizeButtonToolTip;

                case FormCaptionButtonAction.Help:
                    return ViewResources.OpFormResources.HelpButtonToolTip;

                case FormCaptionButtonAction.Close:
                case FormCaptionButtonAction.HeadClose:
                    return ViewResources.OpFormResources.CloseButtonToolTip;

                case FormCaptionButtonAction.Restore:
                case FormCaptionButtonAction.Windowed:
                    return ViewResources.OpFormResources.RestoreButtonToolTip;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Обрабатывает случай когда курсор мыши перемещается над кнопками заголовка формы.
        /// </summary>
        /// <param name="e">Информация о событии мыши.</param>
        /// <returns>Результат базовой обработки.</returns>
        public override bool OnMouseMove(MouseEventArgs e)
        {
            bool result = base.OnMouseMove(e);
            // The hot custom button is tracked only in an active window. It stays fixed while a
            // custom button is held, and is left alone while a standard button is hot or pressed.
            if (IsWindowActive
                && CustomPressedButton == null
                && HotButton == FormCaptionButtonKind.None
                && PressedButton == FormCaptionButtonKind.None)
            {
                CustomHotButton = CustomButtons.GetButton(e);
            }

            // Показываем тултип кнопки
            ProccessToolTip(e);

            return result;
        }

        /// <summary>
        /// Обновляет всплывающую подсказку для кнопок заголовка формы.
        /// </summary>
        /// <param name="e">Информация о событии мыши.</param>
        private void ProccessToolTip(MouseEventArgs e)
        {
            var toolTip = GetToolTipControlInfo(e);
            if (toolTip != null)
            {
                ToolTipController.DefaultController.ShowHint(toolTip);
            }
        }

        /// <summary>
        /// Обрабатывает, когда указатель мыши выходит за пределы строки заголовка.
        /// </summary>
        public override void OnMouseLeave()
        {
            base.OnMouseLeave();
            ToolTipController.DefaultController.HideHint();
        }

        /// <summary>
        /// Обрабатывает событие нажатия кнопки заголовка формы.
        /// </summary>
        /// <param name="e">Информация о событии мыши.</param>
        /// <returns>истинно, если щелчок шел по одной из стандартных кнопок или кастомному объекту в заголовке.</returns>
        public override bool OnMouseDown(MouseEventArgs e)
        {
            var result = base.OnMouseDown(e);

            // This is recalculated on every mouse-down, including ones the base handles, so the
            // double-click check in DoWndProc reflects the latest press.
            customMouseDown = Buttons.GetButton(e) != null || CustomButtons.GetButton(e) != null;

            // Custom buttons receive the press only when the base did not consume it. A disabled
            // button is ignored.
            if (!result)
            {
                var customButton = CustomButtons.GetButton(e);
                if (customButton != null && customButton.Enabled)
                {
                    CustomPressedButton = customButton;
                    if (IsAllowButtonMessages)
                    {
                        // Mouse capture makes sure the mouse-up reaches this window even if the
                        // button is released elsewhere.
                        NativeMethods.SetCapture(Handle);
                    }

                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Обрабатывает событие отпускания кнопки заголовка формы.
        /// </summary>
        /// <param name="e">Информация о событии мыши.</param>
        /// <returns>истинно, если щелчок шел по одной из стандартных кнопок или кастомному объекту в заголовке.</returns>
        public override bool OnMouseUp(MouseEventArgs e)
        {
            bool result = base.OnMouseUp(e);

            if (!result)
            {
                var button = CustomButtons.GetButton(e);
                var pressedButton = CustomPressedButton;
                // The pressed state is cleared before the click is raised, so the button is
                // redrawn unpressed first.
                CustomPressedButton = null;

                if (pressedButton != null)
                {
                    if (IsAllowButtonMessages)
                    {
                        NativeMethods.ReleaseCapture();
                    }

                    // Проверяем кнопка была нажата или нет
                    if (button == pressedButton)
                    {
                        button.OnClick();
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Обрабатывает отработку системных сообщений WM_NCHITTEST.
        /// </summary>
        /// <param name="msg">Информация о том, что случилось в окне</param>
        protected override void WMNCHitTest(ref Message msg)
        {
            // Сначала выполняем стандартную отработку
            base.WMNCHitTest(ref msg);

            // Any point over a custom or standard button overrides the base hit-test code with
            // HTCAPTION.
            Point point = PointToFormBounds(msg.LParam);
            
            if (CustomButtons.GetButton(point) != null
                || Buttons.GetButton(point) != null)
            {
                // HTCAPTION
                msg.Result = new IntPtr(2);
            }
        }

        /// <summary>
        /// Выполняет перерисовку кнопок в заголовке формы.
        /// </summary>
        public void ForceRedrawButtons()
        {
            // Only the non-client area is invalidated. The caption, including all buttons,
            // repaints on the next non-client paint.
            InvalidateNC(form);
        }

        private void OnCollectionChanged(object sender, EventArgs e)
        {
            ForceRedrawButtons();
        }

        /// <summary>
        /// Выполняет операции, определяемые приложением, связанные с освобождением или восстановлением неуправляемых ресурсов.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            // The collection outlives the painter, so the handler is removed here. This stops a
            // disposed painter from still receiving redraw requests.
            customButtons.CollectionChanged -= OnCollectionChanged;
        }
        #endregion
    }
}
