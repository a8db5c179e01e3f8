/*
 * IDispatch-only COM event interface that reports message progress to a late-bound sink as DispId
 * 1.
 */
using System;
using System.Runtime.InteropServices;
using System.Web.Services;

namespace AdeClient
{
	[Guid("8F732C35-A849-3B2B-B371-40E4C478D23D")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IUserEvents
	{
		[DispId(1)]
		void MessageProgress(object sender, MessageProgressEventArgs e);
	}
}
