/*
 * Declares, without implementing, the COM-visible contract of the ADE client: a progress-event
 * shape and its handler delegate, a user interface for logging in and for sending, listing,
 * fetching and marking messages, and the message, statistics and payable-document interfaces with
 * their enums. COM callers bind to these declarations, so member order, signatures and GUIDs here
 * decide what they see.
 */
using System;
using System.Runtime.InteropServices;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using ADODB;
using System.Security.Principal;
using Microsoft.Win32;
using System.Xml;
using System.Xml.Xsl;
using IOP_IMPEXPLib;
using System.Runtime.InteropServices.ComTypes;
using System.Net.NetworkInformation;
using CDNLib;
using CDNBase;
using IZIPMODLib;
using System.Data;

namespace AdeClient
{
    /*******************************************************************
     * Interfejsy klienta ADE
     * **************************************************************** */

    [ComVisible(true)]
    [Guid("52D392A3-8CFE-3CBE-B28E-077101B3B6AC")]
    public interface IMessageProgressEventArgs
    {
        int Ppm { get; set; }
        Direction TransmissionType { get; set; }
    }

    [ComVisible(true)]
    [Guid("CC027206-2C28-3C5F-AF19-B275421DAE14")]
    public delegate void MessageProgressEventHandler(object sender, MessageProgressEventArgs e);

    /// <summary>
    /// The explicit Guid fixes this interface's COM identity, so changing it or reordering members
    /// breaks COM callers already compiled against it.
    /// </summary>
    [ComVisible(true)]
    [Guid("47EED40A-A7E7-4724-B703-6D372C91FB86")]
    public interface IUser
    {
        event MessageProgressEventHandler MessageProgress;
        void SetLogin(ILogin login);
        /// <summary>
        /// When a type library is exported, overloaded methods get decorated names, so COM callers
        /// see this second SetLogin under a different name than the first.
        /// </summary>
        void SetLogin(ILogin login, string suffix);
        void SendMessage(IMessage message);
        IMessageInformation[] ListMessages(Direction direction, Status status);
        IMessage ReceiveMessage(Int64 Id);
        IConstCollection GetMessages(Direction direction, Status status);
        DataTable GetMessagesDT(Direction direction, Status status);
        IConstCollection GetMessageDetails(int Id);
        IConstCollection GetDivisions(int accountId);
        void MarkMessageReceived(Int64 Id);
        void MarkMessageDeleted(int Id);
        bool CheckNIP(string nip, Int64 Id, string division);
        void ShowDocument(int Id);
    }

    /// <summary>
    /// Values follow declaration order: Info is 0, Warning 1 and Error 2.
    /// </summary>
    public enum Severity
    {
        Info,
        Warning,
        Error
    }

    [ComVisible(true)]
    [Guid("F44023C6-E9A2-4b9b-A4A9-3BA908A42AC7")]
    public interface IMessageStatistics
    {
        void Add(string key, string value);
        string Get(string key);
        void WriteXml(XmlNode node);
        void ReadXml(XmlNode node);
        string XML { get; }
    }

    [ComVisible(true)]
    [Guid("943EAA10-8BB1-46a3-926E-B02896B4B293")]
    public interface IPayableDocs
    {
        void Add(string number, string foreignNumber, Int64 type, string ID_zr);
        void WriteXML(XmlNode node);
    }

    [ComVisible(true)]
    [Guid("63F5FA9F-37B7-4fb4-A94F-2F5ACD17D40C")]
    public interface IMessage
    {
        /// <summary>
        /// Payment is write-only, so callers can hand payable documents to a message but cannot
        /// read them back through this interface.
        /// </summary>
        IPayableDocs Payment { set; }
        IMessageStatistics Statistics { get; set; }
        string AccountingData { get; set; }
        string XML { get; set; }
        ICertificate SignatureCertificate { get; set; }
        ICertificate[] EncryptionCertificates { get; set; }
        int Destination { get; set; }
        string DestinationAddress { get; set; }
        DestinationTypeEnum DestinationType { get; set; }
        void ShowDocument();
    }

    /// <summary>
    /// Members take 0 to 3 in declaration order, so inserting one shifts the numbers COM callers
    /// pass.
    /// </summary>
    [ComVisible(true)]
    public enum DestinationTypeEnum
    {
        Account,
        Division,
        Email,
        EmailPdf
    }

    /// <summary>
    /// All is Incoming (1) or-ed with Outgoing (2), giving 3, so testing d &amp; Direction.Incoming
    /// is non-zero for both Incoming and All.
    /// </summary>
    [Flags]
    [ComVisible(true)]
    public enum Direction
    {
        Incoming = 1,
        Outgoing = 2,
        All = 3
    }
}
