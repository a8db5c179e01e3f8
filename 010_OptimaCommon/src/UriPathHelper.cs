using System;
using System.IO;

namespace Optima.Common
{
	/// <summary>
	/// Prepares the text UriStarter turns into a Uri: a local path becomes a file URI whose '%' and '#' stay part of
	/// the path; an address gets its scheme with the right separator.
	/// </summary>
	public class UriPathHelper
	{
		/// <summary>
		/// '%' and '#' of a path are escaped, so that a file URI keeps them as characters of the path.
		/// </summary>
		public static string GetEncodedPath(string path)
		{
			if (string.IsNullOrEmpty(path))
				return path;
			return path.Replace("%", "%25").Replace("#", "%23");
		}

		/// <summary>
		/// A rooted local or UNC path gives "file:///" and the encoded path; anything else is kept as it is.
		/// </summary>
		public string EncodePath(string uri)
		{
			if (string.IsNullOrEmpty(uri) || !IsLocalPath(uri))
				return uri;
			return "file:///" + GetEncodedPath(uri);
		}

		/// <summary>
		/// The address begins with the scheme and its separator: "://", or ":" for the schemes without an authority
		/// (mailto, callto, tel, news). A scheme written with other slashes ("http:\\x", "http:/x") is corrected; an
		/// address without it (www.example.com) gets it in front.
		/// </summary>
		public string EnsureCorrectSchemeSeparator(string uri, string scheme)
		{
			if (string.IsNullOrEmpty(uri) || string.IsNullOrEmpty(scheme))
				return uri;

			string separator = HasNoAuthority(scheme) ? ":" : Uri.SchemeDelimiter;
			string rest = uri;
			if (uri.StartsWith(scheme + ":", StringComparison.OrdinalIgnoreCase))
				rest = uri.Substring(scheme.Length + 1).TrimStart('/', '\\');
			return scheme + separator + rest;
		}

		private static bool HasNoAuthority(string scheme)
		{
			switch (scheme.ToLowerInvariant())
			{
				case "mailto":
				case "callto":
				case "tel":
				case "news":
					return true;
				default:
					return false;
			}
		}

		private static bool IsLocalPath(string uri)
		{
			if (uri.StartsWith(@"\\", StringComparison.Ordinal))
				return true;
			// "C:\..." or "C:/..."
			if (uri.Length >= 3 && char.IsLetter(uri[0]) && uri[1] == ':' && (uri[2] == '\\' || uri[2] == '/'))
				return true;
			return uri.StartsWith("/", StringComparison.Ordinal) && Path.IsPathRooted(uri);
		}
	}
}
