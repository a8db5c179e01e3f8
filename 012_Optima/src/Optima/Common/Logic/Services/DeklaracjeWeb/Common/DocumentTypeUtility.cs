/*
 * Maps a document name string to a DocumentType; only "cit8" is recognised.
 */
using System;

namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    public static class DocumentTypeUtility
    {
        public static DocumentType MapFromString(string document)
        {
            // The comparison is exact and case-sensitive, so "CIT8" or null falls through to the
            // ArgumentException.
            if (document == "cit8")
            {
                return DocumentType.Cit8;
            }
            throw new System.ArgumentException("There is no fitting document type for string " + document);
        }
    }
}
