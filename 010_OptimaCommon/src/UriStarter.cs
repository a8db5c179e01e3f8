/*
 * Starts URIs and file paths through Process.Start, with the error dialog's parent set to the main
 * thread handle from the injected IThreadInvoker. String overloads pass the text through
 * UriPathHelper, build a Uri, then call Start or StartNoTrim. Those two differ only in whether
 * trailing slashes are trimmed, and both turn a failed launch into an ArgumentException. The
 * static constructor registers a parser for the callto scheme before any Uri of that scheme is
 * built here.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Optima.Common.ViewResources;

namespace Optima.Common
{
	public class UriStarter
	{
		private readonly IThreadInvoker mainThreadInvoker;
		private readonly UriPathHelper uriPathHelper;

		public UriStarter(IThreadInvoker mainThreadInvoker)
		{
			uriPathHelper = new UriPathHelper();
			this.mainThreadInvoker = mainThreadInvoker;
		}

		public Process Start([Localizable(false)] string uri) => Start(new Uri(uriPathHelper.EncodePath(uri)));

		public Process Start(string uri, string scheme) =>
			Start(new Uri(uriPathHelper.EnsureCorrectSchemeSeparator(uriPathHelper.EncodePath(uri), scheme)));

		/// <summary>
		///     Uruchamia wskazaną ścieżkę.
		///     Nie trimuje znaku / itp.
		/// </summary>
		public Process StartNoTrim(string uri, string scheme) =>
			StartNoTrim(new Uri(uriPathHelper.EnsureCorrectSchemeSeparator(uriPathHelper.EncodePath(uri), scheme)));

		public Process Start(Uri uri)
		{
			// TrimEnd removes every trailing slash, so text ending in "x//" is started as "x";
			// StartNoTrim keeps them.
			var uriString = uri.ToString().TrimEnd('/');
			try
			{
				return Process.Start(new ProcessStartInfo(uriString) {ErrorDialog = true, ErrorDialogParentHandle = mainThreadInvoker.MainThreadHandle});
			}
			catch (Win32Exception e)
			{
				// The Win32Exception is kept as InnerException, and the message receives the
				// started text and the scheme.
				throw new ArgumentException(string.Format(CommonResources.UriStarter_Start_Error, uriString, uri.Scheme), e);
			}
		}

		/// <summary>
		///     Uruchamia wskazaną ścieżkę.
		///     Nie trimuje znaku / itp.
		/// </summary>
		public Process StartNoTrim(Uri uri)
		{
			var uriString = uri.ToString();
			try
			{
				return Process.Start(new ProcessStartInfo(uriString) {ErrorDialog = true, ErrorDialogParentHandle = mainThreadInvoker.MainThreadHandle});
			}
			catch (Win32Exception e)
			{
				throw new ArgumentException(string.Format(CommonResources.UriStarter_Start_Error, uriString, uri.Scheme), e);
			}
		}

		public static Uri GetPathUri(string path)
		{
			path = GetEncodedPath(path);
			// The three slashes after "file:" make a file URI with an empty host.
			return new Uri(string.Format("file:///{0}", path));
		}

		public static string GetEncodedPath(string path)
		{
			return UriPathHelper.GetEncodedPath(path);
		}

		#region static constructor

		public static readonly string UriSchemeCallto;

		static UriStarter()
		{
			UriSchemeCallto = "callto";
			// -1 registers the scheme with no default port; UriParser.Register throws if callto is
			// already registered, and a static constructor runs once per application domain.
			UriParser.Register(new CalltoStyleUriParser(), UriSchemeCallto, -1);
		}

		#endregion
	}
}
