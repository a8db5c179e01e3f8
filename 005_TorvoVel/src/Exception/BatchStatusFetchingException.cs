/*
 * Export error whose message is a fixed prefix, optionally followed by " - " and either one text
 * or a list joined with no separator, e.g. ["a", "b"] gives "prefix - ab".
 */
using System;
using System.Collections.Generic;

namespace TorvoVel.Exception
{
    public class BatchStatusFetchingException : ShopExportException
    {
        private const string BASE_EXCEPTION_MSG = "Błąd podczas pobierania statusów eksportu.";

        public BatchStatusFetchingException() : base(BASE_EXCEPTION_MSG)
        {
        }

        public BatchStatusFetchingException(string message) : base($"{BASE_EXCEPTION_MSG} - {message}")
        {
        }

        public BatchStatusFetchingException(List<string> messages) : base($"{BASE_EXCEPTION_MSG} - {string.Join("", messages)}")
        {
        }
    }
}
