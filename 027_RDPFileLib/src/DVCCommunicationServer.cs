// Stands in for DVCCommunicationServer, the server end of the remote-desktop dynamic virtual channel that reaches the
// client plug-in (bank components, VAT checks, PDF/XAdES signing on the client PC). The channel is a remote-desktop
// device: this machine has no remote session and no client plug-in, so every request fails as the channel does when
// it cannot be opened (callers recognise the message, see CustomerWebservicesHelper.IsDVCConnectionError).
using System;

namespace DVCCommunicationServer
{
    public class DVCException : Exception
    {
        public DVCException(string message) : base(message)
        {
        }
    }

    public class DVCServer
    {
        public const string ConnectionErrorMessage = "Nie można utworzyć połączenia przez kanał wirtualny. Sprawdź czy zainstalowano \"Dalnerix ERP Sterowniki i usługi terminalowe\" oraz czy logujesz się do programu przez pulpit zdalny.";

        /// <summary>Sends a command to the client plug-in and returns its answer.</summary>
        public string Request(string command, params string[] arguments)
        {
            throw new DVCException(ConnectionErrorMessage);
        }
    }
}
