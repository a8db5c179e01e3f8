/*
 * Adds a HotKey extender property to controls and stores the values in a strategy object that
 * treats Keys.None as the ignored value. HandleKeyPress maps a pressed key back to its control
 * through that strategy. It then runs the control's default action only if the control is enabled
 * and visible. Designer serialization, initialization and disposal are all passed on to the same
 * strategy.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Common;

namespace Optima.Common.View.WinForms.Components
{
    [ProvideProperty("HotKey", typeof(Control))]
    public class OpHotKeyProvider : Component, IExtenderProvider, ISupportInitialize
    {
        private ExtenderProviderSerializationDecisionMakingStrategy<Control, Keys> hotKeyStrategy;

        public OpHotKeyProvider()
        {
            hotKeyStrategy = new ExtenderProviderSerializationDecisionMakingStrategy<Control, Keys>(
                ignoreValue: Keys.None, ignoreElseDefault: true
            );
        }

        /// <summary>
        /// Obsługuje naciśnięcie klawisza. Sprawdza czy wskazany klawisz jest skrótem klawiszowym dostępnej i widocznej kontrolki. Jeżeli tak, to uruchamia jej domyślne działanie i zwraca jego wynik.
        /// </summary>
        public bool HandleKeyPress(Keys key)
        {
            Control control;
            var controlDefined = hotKeyStrategy.TryGetControl(key, out control);
            // A key with no control, or one whose control is disabled or hidden, is reported as
            // unhandled by returning false.
            var canProcessKeyPress = controlDefined && control.Enabled && control.IsPageOrControlVisible();
            if (!canProcessKeyPress)
            {
                return false;
            }

            var keyClickPerformer = control as IDefaultActionPerformer;
            // A control that does not implement IDefaultActionPerformer also gives false;
            // otherwise the action's own result is returned.
            return keyClickPerformer != null ? keyClickPerformer.PerformDefaultAction() : false;
        }

        [Category("Behavior")]
        [Description("Skrót klawiszowy, powodujący przeniesienie fokusa na kontrolkę i uruchomienie domyślnej akcji.")]
        [DisplayName("HotKey")]
        [Editor("System.Windows.Forms.Design.ShortcutKeysEditor", "System.Drawing.Design.UITypeEditor")]
        public Keys GetHotKey(Control control)
        {
            return hotKeyStrategy.GetValue(control);
        }

        [Category("Behavior")]
        [Editor("System.Windows.Forms.Design.ShortcutKeysEditor", "System.Drawing.Design.UITypeEditor")]
        public void SetHotKey(Control control, Keys hotKey)
        {
            hotKeyStrategy.SetValue(control, hotKey);
        }

        /// <summary>
        /// The designer finds ShouldSerializeHotKey and ResetHotKey by naming convention.
        /// </summary>
        private bool ShouldSerializeHotKey(Control control)
        {
            return hotKeyStrategy.ShouldSerializeValue(control);
        }

        private void ResetHotKey(Control control)
        {
            hotKeyStrategy.ResetValue(control);
        }

        public void BeginInit()
        {
            hotKeyStrategy.BeginInit();
        }

        public void EndInit()
        {
            hotKeyStrategy.EndInit();
        }

        public bool CanExtend(object extendee)
        {
            // Any control can get a HotKey except those marked IInsensitiveToExtenderProvider.
            return (extendee is Control) && !(extendee is IInsensitiveToExtenderProvider);
        }

        protected override void Dispose(bool disposing)
        {
            // The strategy is disposed whether or not disposing is true.
            hotKeyStrategy.Dispose();
            base.Dispose(disposing);
        }
    }
}
