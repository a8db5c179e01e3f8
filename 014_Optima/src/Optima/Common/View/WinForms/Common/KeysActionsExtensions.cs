using System.Windows.Forms;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Common
{
	public static class KeysActionsExtensions
	{
    #region Common
    /// <summary>
    /// Проверяет, отображается ли кнопка переключения Double buffer
    /// </summary>
    public static bool IsShowDoubleBufferCheckButton(this Keys keyData)
    {
      // Matches only the exact combination Ctrl+Alt+Shift+F10. Any extra or missing modifier
      // fails.
      return keyData == (Keys.F10 | Keys.Control | Keys.Alt | Keys.Shift);
    }

    /// <summary>
    /// Проверяет, отображается ли отдельная кнопка "Синхронизация блокировок"
    /// </summary>
    public static bool IsShowLockSynCallCheckButton(this Keys keyData)
    {
      return keyData == (Keys.F11 | Keys.Control | Keys.Alt | Keys.Shift);
    }

    /// <summary>
    /// Проверяет, действие "Отменить выделение" (Esc)
    /// </summary>
    public static bool IsCancel(this Keys keyData)
    {
      return keyData == Keys.Escape;
    }

    /// <summary>
    /// Проверяет, действие "Поиск" (Ctrl + F)
    /// </summary>
    public static bool IsSearch(this Keys keyData)
    {
      return keyData == (Keys.F | Keys.Control);
    }

    /// <summary>
    /// Проверяет, действие "Поиск" (Ctrl + Shift + F)
    /// </summary>
    public static bool IsShiftSearch(this Keys keyData)
    {
      return keyData == (Keys.F | Keys.Control | Keys.Shift);
    }

    /// <summary>
    /// Проверяет, действие "Поиск" (Alt + F)
    /// </summary>
    public static bool IsAltSearch(this Keys keyData)
    {
      // Control is masked out, so Alt+F and Ctrl+Alt+F both match. Shift must be absent.
      return (keyData & ~Keys.Control) == (Keys.F | Keys.Alt);
    }

    /// <summary>
    /// Проверяет, действия со стрелками
    /// </summary>
    public static bool IsArrow(this Keys keyData)
    {
      return (keyData & Keys.KeyCode) == Keys.Left || (keyData & Keys.KeyCode) == Keys.Right || (keyData & Keys.KeyCode) == Keys.Up
        || (keyData & Keys.KeyCode) == Keys.Down;
    }

    /// <summary>
    /// Проверяет, действия со стрелками и Home End
    /// </summary>
    public static bool IsNavigation(this Keys keyData)
    {
      return keyData.IsArrow() || (keyData & Keys.KeyCode) == Keys.Home || (keyData & Keys.KeyCode) == Keys.End
        || (keyData & Keys.KeyCode) == Keys.PageUp || (keyData & Keys.KeyCode) == Keys.PageDown;
    }

    /// <summary>
    /// Проверяет, действие Refresh (F5)
    /// </summary>
    public static bool IsListRefresh(this Keys keyData)
    {
      // Control and Shift are masked out, so F5, Ctrl+F5, Shift+F5 and Ctrl+Shift+F5 all match,
      // but Alt+F5 does not. This overlaps IsAnalysisPrintoutRefresh and
      // IsFullAnalysisPrintoutRefresh, so callers checking both must test the narrower ones first.
      return (keyData & ~Keys.Control & ~Keys.Shift) == Keys.F5;
    }

    /// <summary>
    /// Проверяет, действие Переход в экран (Alt + Enter)
    /// </summary>
    public static bool IsEditSerial(this Keys keyData)
    {
      // Control is masked out, so Alt+Enter and Ctrl+Alt+Enter both match. Shift is not masked, so
      // Alt+Shift+Enter does not.
      return (keyData & ~Keys.Control) == (Keys.Enter | Keys.Alt);
    }

    /// <summary>
    /// Проверяет, действие Добавление серии (Alt + Insert)
    /// </summary>
    public static bool IsAddSerial(this Keys keyData)
    {
      // Alt+Insert and Ctrl+Alt+Insert both match. Shift is not masked.
      return (keyData & ~Keys.Control) == (Keys.Insert | Keys.Alt);
    }

    /// <summary>
    /// Проверяет, действие "Добавить"
    /// </summary>
    public static bool IsAddItem(this Keys keyData)
    {
      // Insert and Shift+Insert match. Control is not masked, so Ctrl+Insert stays with
      // IsCloneItem.
      return (keyData & ~Keys.Shift) == Keys.Insert;
    }

    /// <summary>
    /// Проверяет, действие "Дублировать"
    /// </summary>
    public static bool IsCloneItem(this Keys keyData)
    {
      return keyData == (Keys.Control | Keys.Insert);
    }

    /// <summary>
    /// Проверяет, действие "Редактировать" (Enter, Ctrl + Enter, Shift + Enter)
    /// </summary>
    public static bool IsEditItem(this Keys keyData)
    {
      // Ctrl+Enter is also IsSaveAndCloseForm. The same keys mean edit in a list and save on a
      // form, so the handling context decides which applies.
      return keyData == Keys.Enter || keyData == (Keys.Control | Keys.Enter) || keyData.IsEditSublistItem();
    }

    /// <summary>
    /// Проверяет, действие "Редактировать в подсписке" (Shift + Enter)
    /// </summary>
    public static bool IsEditSublistItem(this Keys keyData)
    {
      return keyData == (Keys.Shift | Keys.Enter);
    }

    /// <summary>
    /// Проверяет, действие "Удалить"
    /// </summary>
    public static bool IsDeleteItems(this Keys keyData)
    {
      // Delete and Shift+Delete both match.
      return (keyData & ~Keys.Shift) == Keys.Delete;
    }
    
    /// <summary>
    /// Проверяет, действие "Вставить запись в GridControl"
    /// </summary>
    public static bool IsInsertItem(this Keys keyData)
    {
      // Shift is cleared before the core check, so Insert and Shift+Insert match here.
      // IsInsertItemCore on its own accepts bare Insert only.
      return (keyData & ~Keys.Shift).IsInsertItemCore();
    }
    /// <summary>
    /// Проверяет, действие "Вставить запись", без контекста GridControl
    /// </summary>
    public static bool IsInsertItemCore(this Keys keyData)
    {
      return keyData == Keys.Insert;
    }
    /// <summary>
    /// Проверяет, действие "Вставить запись в подсписке"
    /// </summary>
    public static bool IsShiftInsertItem(this Keys keyData)
    {
      return keyData == (Keys.Insert | Keys.Shift);
    }

    /// <summary>
    /// Проверяет, действие "Выбрать всё" (Ctrl + A)
    /// </summary>
    public static bool IsSelectAll(this Keys keyData)
    {
      return keyData == (Keys.Control | Keys.A);
    }

    /// <summary>
    /// Проверяет, действие "Отменить выделения"
    /// </summary>
    public static bool IsUnSelectAll(this Keys keyData)
    {
      return keyData == (Keys.Control | Keys.O);
    }

		/// <summary>
    /// Проверяет, действие "Инвертизация выделения" (Ctrl + R)
    /// </summary>
    public static bool IsInvertSelection(this Keys keyData)
    {
      return keyData == (Keys.Control | Keys.R);
    }

    /// <summary>
    /// Проверяет, действие "Выделить" активный список (Ctrl + \)
    /// </summary>
    public static bool IsSelectActiveList(this Keys keyData)
    {
      return keyData == (Keys.Control | Keys.OemPipe);
    }

		/// <summary>
    /// Проверяет, действие "Выбрать всё до текущего"
    /// </summary>
    public static bool IsSelectUpOrDown(this Keys keyData)
    {
      return keyData.In(new[] { Keys.Shift | Keys.Up, Keys.Shift | Keys.Down, Keys.Shift | Keys.PageUp, Keys.Shift | Keys.PageDown });
    }

    /// <summary>
    /// Проверяет, действие "Копировать значений до текущего" (Ctrl + C)
    /// </summary>
    public static bool IsCopyCell(this Keys keyData)
    {
      return keyData == (Keys.Control | Keys.C);
    }

    /// <summary>
    /// Проверяет, действие "Копировать строку" (Shift + Ctrl + C)
    /// </summary>
    public static bool IsCopyRow(this Keys keyData)
    {
      // The same combination as IsCopyError, so the handling context decides which applies.
      return keyData == (Keys.Shift | Keys.Control | Keys.C);
    }

    /// <summary>
    /// Проверяет, действие "Переход к первому видимому заголовку" (Home)
    /// </summary>
    public static bool IsFocusFirstVisibleColumn(this Keys keyData)
    {
      return keyData == Keys.Home;
    }

    /// <summary>
    /// Проверяет, действие "Переход к первой видимой ячейке с первого столбца" (Ctrl + Home)
    /// </summary>
    public static bool IsFocusFirstVisibleCell(this Keys keyData)
    {
      return keyData == (Keys.Home | Keys.Control);
    }

    /// <summary>
    /// Проверяет, действие "Переход к фильтрации от первого видимого столбца" (Alt + Shift + F)
    /// </summary>
    public static bool IsFocusFirstVisibleFilter(this Keys keyData)
    {
      return keyData == (Keys.Alt | Keys.Shift | Keys.F);
    }

    /// <summary>
    /// Проверяет, действие "Выделить текущий" (Space и Shift + Space)
    /// </summary>
    public static bool IsSelectCurrent(this Keys keyData)
    {
      return keyData == Keys.Space || keyData == (Keys.Shift | Keys.Space);
    }
    /// <summary>
    /// Проверяет, действие "Выделение от текущей с Shift" (Shift + Shift)
    /// </summary>
    public static bool IsShiftSelectionStart(this Keys keyData)
    {
      // Keys.ShiftKey is the code of the Shift key itself. On key-down the Shift modifier is
      // already set, giving Shift|ShiftKey. On key-up it is cleared, leaving bare ShiftKey, which
      // IsShiftSelectionEnd matches.
      return keyData == (Keys.Shift | Keys.ShiftKey);
    }

    /// <summary>
    /// Проверяет, действие "Выделить до текущей с Shift" (Shift + Shift)
    /// </summary>
    public static bool IsShiftSelectionEnd(this Keys keyData)
    {
      return keyData == Keys.ShiftKey;
    }

    /// <summary>
    /// Проверяет, действие "Развернуть узел дерева" (Right)
    /// </summary>
    public static bool IsExpandNode(this Keys keyData)
    {
      return keyData == Keys.Right;
    }

    /// <summary>
    /// Проверяет, действие "Свернуть узел дерева" (Left)
    /// </summary>
    public static bool IsCollapseNode(this Keys keyData)
    {
      return keyData == Keys.Left;
    }

    /// <summary>
    /// Проверяет, действие "Сохранить и закрыть экран" (Ctrl + ENTER)
    /// </summary>
    public static bool IsSaveAndCloseForm(this Keys keyData)
    {
      // Also part of IsEditItem, see above.
      return keyData == (Keys.Control | Keys.Enter);
    }

    /// <summary>
    /// Проверяет, действие "Сохранить" (Ctrl + Shift + ENTER)
    /// </summary>
    public static bool IsSaveAndNotCloseForm(this Keys keyData)
    {
      return keyData == (Keys.Control | Keys.Shift | Keys.Enter);
    }

    /// <summary>
    /// Проверяет, действие "Сохранить" (IsSaveAndCloseForm + IsSaveAndNotCloseForm)
    /// </summary>
    public static bool IsSaveForm(this Keys keyData)
    {
      return keyData.IsSaveAndCloseForm() || keyData.IsSaveAndNotCloseForm();
    }

    /// <summary>
    /// Проверяет, действие "Odśwież wydruk analityczny" (Ctrl + F5)
    /// </summary>
    public static bool IsAnalysisPrintoutRefresh(this Keys keyData)
    {
      // Also matches IsListRefresh.
      return keyData == (Keys.F5 | Keys.Control);
    }

    /// <summary>
    /// Проверяет, действие "Odśwież pełny wydruk analityczny" (Ctrl + Shift + F5)
    /// </summary>
    public static bool IsFullAnalysisPrintoutRefresh(this Keys keyData)
    {
      return keyData == (Keys.F5 | Keys.Control | Keys.Shift);
    }

    /// <summary>
    /// Проверяет, действие "Следующий серийный номер" (Ctrl + .)
    /// </summary>
    public static bool IsEditNextSerial(this Keys keyData)
    {
      return keyData == (Keys.OemPeriod | Keys.Control);
    }

    /// <summary>
    /// Проверяет, действие "Предыдущий серийный номер" (Ctrl + ,)
    /// </summary>
    public static bool IsEditPrevSerial(this Keys keyData)
    {
      return keyData == (Keys.Oemcomma | Keys.Control);
    }

    /// <summary>
    /// Проверяет, действие "Ustawienia pól" (Shift + F9)
    /// </summary>
    public static bool IsShowCustomization(this Keys keyData)
    {
      return keyData == (Keys.F9 | Keys.Shift);
    }

    /// <summary>
    /// Проверяет, действие "Zmień definicję pól" (F6)
    /// </summary>
    public static bool IsChangeDisplayMode(this Keys keyData)
    {
      return keyData == Keys.F6;
    }

    /// <summary>
    /// Проверяет, действие "Дополнительная справка" (Alt + F1)
    /// </summary>
    public static bool IsAdditionalHelp(this Keys keyData)
    {
      return keyData == (Keys.F1 | Keys.Alt);
    }

    /// <summary>
    /// Проверяет, действие "Информация для устранения неполадок" (Shift + Alt + Ctrl + F1)
    /// </summary>
    public static bool IsDebugHelp(this Keys keyData)
    {
      return keyData == (Keys.F1 | Keys.Alt | Keys.Shift | Keys.Control);
    }

    /// <summary>
    /// Проверяет, действие "Скопировать информацию об ошибках" (Shift + Ctrl + C)
    /// </summary>
    public static bool IsCopyError(this Keys keyData)
    {
      return keyData == (Keys.Control | Keys.Shift | Keys.C);
    }
    /// <summary>
    /// Проверяет, действие "Отмена" (Ctrl + Z)
    /// </summary>
    public static bool IsUndo(this Keys keyData)
    {
      return keyData == (Keys.Control | Keys.Z);
    }


    #endregion
  }
}
