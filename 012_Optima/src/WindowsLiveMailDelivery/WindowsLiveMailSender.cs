/*
 * Writes a MailMessage as a message file into the Drafts folder of the default Windows Live Mail
 * account, using SmtpClient's pickup-directory delivery. The folder is found from the current
 * user's "Store Root" and "Default Mail Account" registry values. Every lookup failure throws
 * ApplicationException with a resource message. IsWindowsLiveMailDefault checks the default mail
 * client name in the same way as MapiMailSender does for Outlook.
 */
using Optima.Common.Logic.Mail.MapiParameters;
using System;
using System.IO;
using System.Net.Mail;

namespace WindowsLiveMailDelivery
{
    [System.ComponentModel.Localizable(false)]
    internal class WindowsLiveMailSender
    {

        public bool SendViaPickupDirectory(MailMessage mail, bool show, Optima.Common.Logic.Mail.MapiParameters.Parameters mapiParameters)
        {
            string draftsFolder = GetDraftsFolderFullPath();

            // SpecifiedPickupDirectory makes Send write the message as a file into
            // PickupDirectoryLocation instead of connecting to a server.
            SmtpClient client1 = new SmtpClient()
            {
                DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory,
                PickupDirectoryLocation = draftsFolder
            };

            // Returns true whenever Send completes; every failure arrives as an exception instead.
            client1.Send(mail);
            return true;
            
        }

        private string GetDraftsFolderFullPath()
        {
            String windowesLiveMailDefaultMailAccount = GetDefaultMailAccountFromWindowsLiveMail();

            // Finding the root of the Mail store of Windows Live Mail
            String storeRoot = String.Empty;
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows Live Mail");
            if (regKey != null)
                storeRoot = regKey.GetValue("Store Root") as String;

            // A missing key and an empty "Store Root" value are both reported with the same
            // exception.
            if (String.IsNullOrEmpty(storeRoot))
                throw new ApplicationException(Optima.Common.Logic.Properties.Resources.Email_WindowsLiveMail_StoreRoot);

            // In this folder find the folder containing the e-mail account that's configured in Windows Live Mail
            String storeFolder = String.Empty;
            DirectoryInfo storeRootFolder = new DirectoryInfo(storeRoot);
            // The first store subfolder that contains a file named after the default account is
            // used. Its Drafts folder must exist, otherwise the exception is thrown at once
            // without checking the remaining subfolders.
            foreach (DirectoryInfo store in storeRootFolder.GetDirectories())
            {
                if (new FileInfo(Path.Combine(store.FullName, windowesLiveMailDefaultMailAccount)).Exists)
                {
                    storeFolder = Path.Combine(store.FullName, "Drafts");
                    if (new DirectoryInfo(storeFolder).Exists)
                        break;

                    throw new ApplicationException(Optima.Common.Logic.Properties.Resources.Email_WindowsLiveMail_Drafts);
                }
            }

            // Still empty when no subfolder holds the account file, which is reported with the
            // same Drafts message.
            if (String.IsNullOrEmpty(storeFolder))
                throw new ApplicationException(Optima.Common.Logic.Properties.Resources.Email_WindowsLiveMail_Drafts);
            
            return storeFolder;
        }

        /// <summary>
        /// Return the default mail account of Windows Live Mail
        /// </summary>
        /// <exception cref="ApplicationException">When the default account of Windows Live Mail cannot be found</exception>
        private string GetDefaultMailAccountFromWindowsLiveMail()
        {
            String windowesLiveMailDefaultMailAccount = @"";

            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows Live Mail");
            if (regKey != null)
                windowesLiveMailDefaultMailAccount = regKey.GetValue("Default Mail Account") as String;

            // Covers both a missing registry key and a missing or empty value.
            if(String.IsNullOrEmpty(windowesLiveMailDefaultMailAccount))
                throw new ApplicationException(Optima.Common.Logic.Properties.Resources.Email_WindowsLiveMail_DefaultMailAccount);

            return windowesLiveMailDefaultMailAccount;
        }

        /// <summary>
        /// Check if Windows Live Mail is configured as the default mail client
        /// </summary>
        public Boolean IsWindowsLiveMailDefault()
        {

            String defaultClient = null;

            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Clients\Mail");

            if (key != null)
                defaultClient = key.GetValue("") as String;

            // Falls back to HKLM when the HKCU key is missing or its default value is empty, in
            // the same way as MapiMailSender.GetCurrentMailClient.
            if (key == null || String.IsNullOrEmpty(defaultClient))
            {
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Clients\Mail");
                if (key != null)
                    defaultClient = key.GetValue("") as String;
            }

            // Case-insensitive substring test; for example, "Windows Live Mail" gives true, while
            // null or empty gives false.
            return !String.IsNullOrEmpty(defaultClient) && defaultClient.ToUpper().Contains("WINDOWS LIVE MAIL");
        }
    }
}
