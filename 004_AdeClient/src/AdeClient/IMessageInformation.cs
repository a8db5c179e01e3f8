/*
 * COM-visible, read-write description of one message: sender, recipient, type, status, operator,
 * size, date and direction.
 */
using CDNBase;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Web.Services;
using System.Xml.Serialization;
using ADODB;
using System.Runtime.InteropServices;

namespace AdeClient
{
	[ComVisible(true)]
	[Guid("01C08EB6-5774-43d0-8B1D-9B26FBAFB5B3")]
	public interface IMessageInformation
	{

		int Id
		{
			get;
			set;
		}

		string From
		{
			get;
			set;
		}

		string To
		{
			get;
			set;
		}

		string Type
		{
			get;
			set;
		}

		/// <summary>
		/// Status here is a plain string, not the Status flags enum.
		/// </summary>
		string Status
		{
			get;
			set;
		}

		string Operator
		{
			get;
			set;
		}

		long Size
		{
			get;
			set;
		}

		DateTime Date
		{
			get;
			set;
		}

		Direction Dir
		{
			get;
			set;
		}
	}
}
