/*
 * COM-visible dual interface of helpers: packing a directory into one output file, extracting such
 * a file into a directory, and splitting address text into a name and an email.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace MailClient
{
    #region INTERFACE DEFINITIONS
	[ComVisible(true), Guid("2C33CE66-9569-42bd-B580-7149D8452A87")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IMailTools
	{
		[DispId(1)]
		void					AddDirectoryToPackage(string directoryToZip,string outputFile);

		[DispId(2)]
		void					ExtractPackageToDirectory(string sourceFile,string outputDirectory);

        [DispId(3)]
        void ParseEmail(string txt, out string name, out string email);
    }
    #endregion
}
