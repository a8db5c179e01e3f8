/*
 * Mail serial sending menu contract made of two write-only accessibility setters and two events,
 * and the same events also appear on IGridViewFacade.
 */
using System;
using Grid.Models;
using Optima.Common.View.WinForms.Controls.GridViews;

namespace MailSerialSending;

internal interface IMailSerialSendingView
{
	event EventHandler<ColumnStateEventArgs> BeforeSetMenuItemAvailability;

	bool MailSerialSendingAccessible { set; }

	bool MailSerialSendingRepresentativeAccessible { set; }

	event EventHandler<MailSerialSendTypeEventArgs> MailSerialSendingClick;
}
