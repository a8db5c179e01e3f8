/*
 * COM-visible schema store: a status enum, and an interface that returns schema and namespace
 * text, reports its state through GetState and GetMessage, and appends annexes.
 */
using System;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.EDeklaracje
{
    [ComVisible(true)]
    public enum StatusEnum
    {
        /// <summary>
        /// No member is 0, so an unset StatusEnum matches none of OK, Warning or Error.
        /// </summary>
        OK = 1,
        Warning = 2,
        Error = 3
    }

    [ComVisible(true)]
    [Guid("F1166A57-D7F9-49F9-9EAF-3F2B73FD2320")]
    public interface ISchemaRepository
    {
        bool IsLoaded { get; }
        bool AccessibilityChecked { get; }

        String GetSchema(String name);
        String GetNamespace(Int64 TypDeklaracji, Int64 Wersja, Int64 Rok, Int64 Miesiac);
        StatusEnum GetState();
        String GetMessage();
        bool AppendAnnex(int prentTypDeklar, int parentWersja, Object parentDekl, int annexTypDeklar, Object annex);
    }
}
