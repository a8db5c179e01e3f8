/*
 * Creates an Outlook mail item through late-bound COM automation, setting each member by name with
 * Type.InvokeMember, and either displays it or saves and sends it. The MailMessage is first
 * converted to the MAPI Message model, and recipients, subject, body and attachments are copied
 * from that model. The steps run in a fixed order: check whether Outlook is already running,
 * create Outlook.Application and read its Session, open a default folder if Outlook was not
 * running, log on, create the item, fill it, display or send it, and log off. Errors other than
 * those from the folder step propagate to the caller, which is MapiMailSender.Send.
 */
using Microsoft.CSharp;
using Optima.Common.Logic.Mail.MapiParameters;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Mail;
using Microsoft.Win32;
using MailMapiConversion;

namespace OutlookDelivery
{
    #region OutlookMailSender
    
    [System.ComponentModel.Localizable(false)]
    internal class OutlookMailSender
    {
        #region Outlook

        /// <summary>
        /// Typ elementu tworzonego w Outlooku
        /// </summary>
        public enum OutlookItemType
        {
            /// <summary>
            /// Passed to CreateItem to request a mail item.
            /// </summary>
            olMailItem = 0
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1720:AvoidTypeNamesInParameters", MessageId = "2#")]
        public bool SendViaOutlook(MailMessage mail, bool show, Optima.Common.Logic.Mail.MapiParameters.Parameters mapiParameters)
        {
            // Subject, body and attachments come from this converted copy; only the choice between
            // HTML and plain body is read from the original mail.
            var mapiMessage = MapiMessageExtensions.ToMapiMessage(mail);

            bool outlookIsAlwaysRunning = false;
            // Checked before the COM object is created, because creating Outlook.Application would
            // itself start an Outlook process and make this test true.
            if (Process.GetProcessesByName("Outlook").Length != 0)
            {
                outlookIsAlwaysRunning = true;
            }

            // GetTypeFromProgID returns null when the ProgID is not registered, and CreateInstance
            // then throws ArgumentNullException; Send's general catch reports that as a failed
            // send.
            Object appointmentApp = Activator.CreateInstance(Type.GetTypeFromProgID("Outlook.Application"));
            Object session = appointmentApp.GetType().InvokeMember("Session", System.Reflection.BindingFlags.GetProperty, null, appointmentApp, null);

            //Jeżeli Outlook nie jest uruchomiony, otwierany jest folder Inbox
            try
            {
                // The folder is shown only when Outlook was started by this call. Any error in
                // this block is swallowed and sending continues.
                if (!outlookIsAlwaysRunning)
                {
                    Object @namespace = appointmentApp.GetType().InvokeMember("GetNamespace",
                                                System.Reflection.BindingFlags.InvokeMethod,
                                                null,
                                                appointmentApp,
                                                new object[] { @"MAPI" });

                    // The argument 6 is passed to GetDefaultfolder as given, and the returned
                    // folder is displayed.
                    Object inBox = @namespace.GetType().InvokeMember("GetDefaultfolder",
                                                                                System.Reflection.BindingFlags.InvokeMethod,
                                                                                null,
                                                                                @namespace,
                                                                                new object[] { 6 });
                    inBox.GetType().InvokeMember("Display",
                                                System.Reflection.BindingFlags.InvokeMethod,
                                                null,
                                                inBox,
                                                null);
                }
            }
            catch
            {
            }

            //Log on
            if (mapiParameters.LogonParameters.NullUserName)
            {
                // Flags are split into two booleans: the Dialog bit becomes the third Logon
                // argument and the NewSession bit the fourth. With Flags 0, as set by
                // MapiMailSender, both are false.
                session.GetType().InvokeMember("Logon",
                                         System.Reflection.BindingFlags.InvokeMethod,
                                         null,
                                         session,
                                         new object[] { null, null, (mapiParameters.LogonParameters.Flags & (int)LogonFlags.Dialog) == (int)LogonFlags.Dialog, (mapiParameters.LogonParameters.Flags & (int)LogonFlags.NewSession) == (int)LogonFlags.NewSession });
            }
            else
            {
                // The same Logon call, this time with the stored user name and password as the
                // profile and password arguments.
                session.GetType().InvokeMember("Logon",
                                        System.Reflection.BindingFlags.InvokeMethod,
                                        null,
                                        session,
                                        new object[] { mapiParameters.LogonParameters.UserName, mapiParameters.LogonParameters.Password, (mapiParameters.LogonParameters.Flags & (int)LogonFlags.Dialog) == (int)LogonFlags.Dialog, (mapiParameters.LogonParameters.Flags & (int)LogonFlags.NewSession) == (int)LogonFlags.NewSession });
            }

            //Tworzenie nowej wiadomości //Create new email
            Object newMail = appointmentApp.GetType().InvokeMember("CreateItem",
                                               System.Reflection.BindingFlags.InvokeMethod,
                                               null,
                                               appointmentApp,
                                               new object[] { OutlookItemType.olMailItem });


            // Recipients are added and resolved before the subject and body are set.
            AssignRecipient(newMail, mapiMessage.Recipients);

            //Przypisz Subject
            newMail.GetType().InvokeMember("Subject",
                                         System.Reflection.BindingFlags.SetProperty,
                                         null,
                                         newMail,
                                         new object[] { mapiMessage.Subject });

            //Przypisz Body
            if (mail.IsBodyHtml)
            {
                // HTML mail goes into HTMLBody and plain mail into Body, each taking the converted
                // message body.
                newMail.GetType().InvokeMember("HTMLBody",
                                                System.Reflection.BindingFlags.SetProperty,
                                                null,
                                                newMail,
                                                new object[] { mapiMessage.Body });
            }
            else
            {
                newMail.GetType().InvokeMember("Body",
                                                System.Reflection.BindingFlags.SetProperty,
                                                null,
                                                newMail,
                                                new object[] { mapiMessage.Body });
            }

            //Przypisz Attachments
            foreach (var item in mapiMessage.Attatchments)
            {
                String name = item.Name;
                String path = item.Path;

                // An empty attachment name is replaced by its path, so the display name is never
                // empty.
                if (string.IsNullOrEmpty(name))
                    name = path;

                AssignAttachemenst(newMail, path, name);
            }

            if (show)
            {
                // Display(false) opens the item without blocking this call, so the method returns
                // before the user sends or closes it.
                newMail.GetType().InvokeMember("Display",
                                       System.Reflection.BindingFlags.InvokeMethod,
                                       null,
                                       newMail,
                                       new object[] { false });
            }
            else
            {
                // When the item is not shown, it is saved first and then sent.
                newMail.GetType().InvokeMember("Save",
                                System.Reflection.BindingFlags.InvokeMethod,
                                null,
                                newMail,
                                new object[] { });

                newMail.GetType().InvokeMember("Send",
                                     System.Reflection.BindingFlags.InvokeMethod,
                                     null,
                                     newMail, new object[] { });
            }

            // Logoff is reached only when every earlier step succeeded; any exception skips it.
            session.GetType().InvokeMember("Logoff", System.Reflection.BindingFlags.InvokeMethod, null, session, new object[] { });

            // Clearing the locals only drops the managed references; the COM wrappers are released
            // when they are collected.
            newMail = null;
            session = null;
            appointmentApp = null;

            return true;
        }
        
        /// <summary>
        /// For each recipient, in list order, an entry is added by address, given the Type from the
        /// converted recipient, and resolved. An empty list adds nothing.
        /// </summary>
        private static void AssignRecipient(Object mail, List<Recipient> recipients)
        {
            Object recipientsMAPI = mail.GetType().InvokeMember("Recipients",
                                                                System.Reflection.BindingFlags.GetProperty,
                                                                null,
                                                                mail,
                                                                null);

            for (int i = 0; i < recipients.Count; i++)
            {

                // The call name is looked up on the Recipients collection object passed as the
                // target, and the returned entry is then configured.
                Object recipientMAPI = mail.GetType().InvokeMember("Add",
                                                                   System.Reflection.BindingFlags.InvokeMethod,
                                                                   null,
                                                                   recipientsMAPI,
                                                                   new object[] { recipients[i].Address });

                recipientMAPI.GetType().InvokeMember("Type",
                                                     System.Reflection.BindingFlags.SetProperty,
                                                     null,
                                                     recipientMAPI,
                                                     new object[] { recipients[i].Type });

                // The result of Resolve is not checked, so an address that does not resolve stays
                // on the item.
                recipientMAPI.GetType().InvokeMember("Resolve",
                                                     System.Reflection.BindingFlags.InvokeMethod,
                                                     null,
                                                     recipientMAPI, null);

                recipientMAPI = null;

            }

            recipientsMAPI = null;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1720:AvoidTypeNamesInParameters", MessageId = "1#")]
        private static void AssignAttachemenst(Object mailDefault, String path, String name)
        {
            // The current body is read so that its length can be passed when adding the
            // attachment; the attachments are therefore added after the body has been set.
            Object byName = mailDefault.GetType().InvokeMember("Body",
                                            System.Reflection.BindingFlags.GetProperty,
                                            null,
                                            mailDefault,
                                            null);

            // The body length plus one; for example, a 5-character body gives 6.
            int strLength = (int)byName.GetType().InvokeMember("Length",
                                                               System.Reflection.BindingFlags.GetProperty,
                                                               null,
                                                               byName,
                                                               null) + 1;
            int posNum = 1;

            Object attachments = mailDefault.GetType().InvokeMember("Attachments",
                                                                    System.Reflection.BindingFlags.GetProperty,
                                                                    null,
                                                                    mailDefault,
                                                                    null);

            try
            {
                // Adds the file with arguments in this order: path, 1, the length computed above,
                // and the display name.
                attachments.GetType().InvokeMember("Add",
                                             System.Reflection.BindingFlags.InvokeMethod,
                                             null,
                                             attachments,
                                             new object[] { path, posNum, strLength, name });

                attachments = null;
                byName = null;
            }
            catch (System.Reflection.TargetInvocationException tie)
            {
                // Rethrows the COM error itself instead of the reflection wrapper, so Send's
                // general catch logs and reports its message; the stack trace starts again here.
                throw tie.InnerException;
            }
        }
    
        #endregion
    }
    
    #endregion
    
}
