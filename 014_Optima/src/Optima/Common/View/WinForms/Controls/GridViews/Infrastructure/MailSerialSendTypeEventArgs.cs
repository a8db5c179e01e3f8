/*
 * Event data carrying three switches for a serial e-mail send, with their defaults set in the
 * constructor.
 */
using System;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;

public class MailSerialSendTypeEventArgs : EventArgs
{
	private bool personalizedEmail;

	private bool sendRepresentative;

	private bool sendToItemsFromCurrentList;

	/// <summary>
	/// Defaults that a handler sees unless it changes them: PersonalizedEmail and
	/// SendToItemsFromCurrentList are true, and SendRepresentative is false.
	/// </summary>
	public MailSerialSendTypeEventArgs()
	{
		PersonalizedEmail = true;
		SendRepresentative = false;
		SendToItemsFromCurrentList = true;
	}

	public bool PersonalizedEmail
	{
		get
		{
			return personalizedEmail;
		}
		set
		{
			personalizedEmail = value;
		}
	}

	public bool SendRepresentative
	{
		get
		{
			return sendRepresentative;
		}
		set
		{
			sendRepresentative = value;
		}
	}

	public bool SendToItemsFromCurrentList
	{
		get
		{
			return sendToItemsFromCurrentList;
		}
		set
		{
			sendToItemsFromCurrentList = value;
		}
	}
}
