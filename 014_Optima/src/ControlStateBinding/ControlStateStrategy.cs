using System;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using CheckedStates;
using ControlOrdering;

namespace ControlStateBinding
{
  /// <summary>
  /// Расширитель дополнительного состояния <see cref="Control"/> от значения 
  /// <see cref="ICheckedState"/>.
  /// Предоставляет возможность устанавливать доступность, редактируемость или видимость элемента зависимыми от свойства 
  /// <see cref="ICheckedState.BooleanValue"/>.
  /// </summary>
  /// <remarks>
  /// Класс не является потоко-безопасным.
  /// </remarks>
  internal class ControlStateStrategy : ExtenderProviderSerializationDecisionMakingStrategy<Control, StateOnChecked>
  {
    private readonly ICheckedState _checkedState;

    private Boolean _enabled;

    private Boolean _cascade;

    /// <summary>
    /// Создает объект класса.
    /// </summary>
    /// <param name="checkedState">Объект, позволяющий получить значение.</param>
    public ControlStateStrategy(ICheckedState checkedState)
      : base(StateOnChecked.Default, false)
    {
      _checkedState = checkedState;
      _checkedState.EditValueChanged += State_EditValueChanged;
    }

    /// <summary>
    /// Освобождает ресурсы.
    /// </summary>
    public override void Dispose()
    {
      base.Dispose();

      // Unsubscribing stops later value changes from calling ApplyState on a disposed strategy.
      _checkedState.EditValueChanged -= State_EditValueChanged;
    }

    private void State_EditValueChanged(Object sender, EventArgs e)
    {
      ApplyState();
    }

    /// <summary>
    /// Возвращает признак запрета включения элементов, если источник значения недоступен или только для чтения.
    /// </summary>
    /// <returns>Значение <see cref="Boolean"/>.</returns>
    public Boolean GetInvertFlag()
    {
      return _cascade;
    }

    /// <summary>
    /// Устанавливает признак запрета включения элементов, если источник значения недоступен или только для чтения.
    /// </summary>
    public void SetInvertFlag(Boolean value)
    {
      _cascade = value;
    }

    /// <summary>
    /// Возвращает признак включения расширителя.
    /// </summary>
    /// <returns>Значение <see cref="Boolean"/>.</returns>
    public Boolean GetEnabledFlag()
    {
      return _enabled;
    }

    /// <summary>
    /// Включает или отключает расширитель.
    /// </summary>
    public void SetEnabledFlag(Boolean value)
    {
      // State is re-applied only on a real change, and switching off leaves controls as last set.
      if (_enabled != value)
      {
        _enabled = value;

        ApplyState();
      }
    }

    /// <summary>
    /// Позволяет обновить внешний вид элемента, к которому привязан данный расширитель.
    /// </summary>
    public void ApplyState()
    {
      // Controls are left untouched while the extender is off or in design mode.
      if (GetEnabledFlag() && !DesignModeCheck.DesignMode)
      {
        Boolean value = _checkedState.BooleanValue;

        foreach (var item in Values.OrderBy(i => i.Key, new ChildrenFirstControlComparer()))
        {
          Boolean setValue = GetSetValue(value, item.Value);

          // With _cascade set, a true result for Enabled or Editable becomes false while the
          // source is a read-only or disabled control. A source that is not a Control never counts
          // as read-only.
          if (_cascade)
          {
            if (item.Value == StateOnChecked.Enabled || item.Value == StateOnChecked.Editable)
            {
              Boolean isReadOnly = _checkedState is Control control
                ? control.IsReadOnly() || !control.Enabled
                : false;

              if (setValue && isReadOnly)
              {
                setValue = false;
              }
            }
          }

          switch (item.Value)
          {
            case StateOnChecked.Enabled:
            case StateOnChecked.Disabled:
              // OpTabPage is switched through PageEnabled rather than Control.Enabled.
              if (item.Key is OpTabPage page)
              {
                page.PageEnabled = setValue;
              }
              else
              {
                item.Key.Enabled = setValue;
              }
              break;


            case StateOnChecked.Editable:
            case StateOnChecked.ReadOnly:
              Boolean isReadOnly = _checkedState is Control control
                ? control.IsReadOnly() || !control.Enabled
                : false;


              if (!setValue && isReadOnly)
              {
                setValue = true;
              }
              
              item.Key.LockRecursive(setValue);
              break;

            case StateOnChecked.Visible:
            case StateOnChecked.Hidden:
              item.Key.SetVisible(setValue);
              break;
          }
        }
      }
    }

// ReSharper disable CSharpWarnings::CS1591
    private static Boolean GetSetValue(Boolean value, StateOnChecked state)
    {
      switch (state)
      {
        case StateOnChecked.Enabled:
        case StateOnChecked.ReadOnly:
        case StateOnChecked.Visible:
          return value;

        case StateOnChecked.Disabled:
        case StateOnChecked.Editable:
        case StateOnChecked.Hidden:
          return !value;

        default:
          return true;
      }
    }
// ReSharper restore CSharpWarnings::CS1591

    /// <summary>
    /// Позволяет определить может ли расширитель быть применен к элементу.
    /// </summary>
    /// <param name="extendee">Свойство для определения (расширения).</param>
    /// <returns>
    /// <c>True</c>, если расширитель может быть применен, иначе <c>false</c>.
    /// </returns>
    public Boolean IsOtherControl(Object extendee)
    {
      // The extender never applies to the source itself or to non-controls, and applies to nothing
      // while it is off.
      return GetEnabledFlag() && (extendee is Control) && !ReferenceEquals(extendee, _checkedState);
    }

    /// <summary>
    /// Завершает инициализацию расширителей.
    /// </summary>
    public override void EndInit()
    {
      base.EndInit();
      // Applies once after initialization so dependent controls match the source's initial value
      // before any change event.
      ApplyState();
    }
  }
}
