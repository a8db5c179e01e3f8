/*
 * Contract for a control used by mail serial menu logic: it raises events before menu item
 * availability is set and on MailSerialSendingClick, and takes two write-only accessibility flags.
 */
using System;
using MenuItemAvailability;
using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;

namespace MailSerialMenu
{
  /// <summary>
  /// Представляет интерфейс взаимодействия с элементом управления.
  /// </summary>
  internal interface IControlController
  {
    event EventHandler<BeforeSetMenuItemAvailabilityEventArgs> BeforeSetMenuItemAvailability;
    
    Boolean MailSerialSendingAccessible { set; }
    
    Boolean MailSerialSendingRepresentativeAccessible { set; }

    event EventHandler<MailSerialSendTypeEventArgs> MailSerialSendingClick;
  }
}
