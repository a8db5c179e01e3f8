/*
 * COM-visible dual interface for a message attachment, giving its name, file name, content stream
 * and content ID, plus calls to save it and to check a signature.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace MailClient
{
    [ComVisible(true), Guid("427904AD-4E7B-47d9-8C62-7E73C0E2EF26")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IMailAttachment
	{
		[DispId(1)]
		string		Name{get;}

		[DispId(2)]
		Stream		FileStream{get;}

		[DispId(3)]
		void		Save(string path);
        [DispId(4)]
        string ContentID { get; }

        [DispId(5)]
        bool ContentIdInHtml { get; }

        [DispId(6)]
        string AttachmentFileName { get;}
        [DispId(7)]int HasSignature(string path);
	}
}
