/*
 * Carries three settable yes/no send options as event data, starting from fixed defaults that
 * subscribers may read or overwrite.
 */
using System;

namespace Optima.Common.View.WinForms.Controls.GridViews
{
    public class MailSerialSendTypeEventArgs : EventArgs
    {
        public bool PersonalizedEmail { get; set; }
        public bool SendRepresentative { get; set; }
        public bool SendToItemsFromCurrentList { get; set; }

        /// <summary>
        /// A new instance has personalized email and current-list sending on, and representative
        /// sending off.
        /// </summary>
        public MailSerialSendTypeEventArgs()
        {
            PersonalizedEmail = true;
            SendRepresentative = false;
            SendToItemsFromCurrentList = true;
        }
    }
}
