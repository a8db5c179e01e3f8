using System.CodeDom.Compiler;
using System.ComponentModel;

namespace AdeClient.AdminSrv
{
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void ChangePasswordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void CreateAccountCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetDivisionsCompletedEventHandler(object sender, GetDivisionsCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void LoginCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void LogoutCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void SelectDivisionCompletedEventHandler(object sender, SelectDivisionCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void SetPermissionsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void SubmitDivisionCompletedEventHandler(object sender, SubmitDivisionCompletedEventArgs e);
}
namespace AdeClient.UserSrv
{
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void AppendChunkCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void CheckCertificateCompletedEventHandler(object sender, CheckCertificateCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void CheckNIPCompletedEventHandler(object sender, CheckNIPCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void EndMessageCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetAccountDivisionsCompletedEventHandler(object sender, GetAccountDivisionsCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetChunkCompletedEventHandler(object sender, GetChunkCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetDivisionCompletedEventHandler(object sender, GetDivisionCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetMessageInformationCompletedEventHandler(object sender, GetMessageInformationCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void GetMessageReceptionStatusCompletedEventHandler(object sender, GetMessageReceptionStatusCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void ListMessagesCompletedEventHandler(object sender, ListMessagesCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void LoginCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void LogoutCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void MarkMessageDeletedCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void MarkMessageReceivedCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void MarkMessageViewedCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void RenewCertificateCompletedEventHandler(object sender, RenewCertificateCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void StartMessageToDivisionsCompletedEventHandler(object sender, StartMessageToDivisionsCompletedEventArgs e);
    [GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void StartMessageToEmailCompletedEventHandler(object sender, StartMessageToEmailCompletedEventArgs e);
}
