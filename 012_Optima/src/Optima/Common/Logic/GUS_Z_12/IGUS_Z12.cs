/*
 * COM-visible interface giving Int32 bounds Min and Max, an export flag, a map of int pairs, and
 * two calls that return text and take a version, a year and more ints.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.GUS_Z_12
{
    [Guid("1f6f7e54-10b8-46aa-8e26-73daedb283ca")]
    [ComVisible(true)]
    public interface IGUS_Z12
    {
        Int32 Min
        {
            get;
        }

        /// <summary>
        /// int and Int32 are the same type, so Min and Max match.
        /// </summary>
        int Max
        {
            get;
        }
        bool BlokadaEksportu
        {
            get;
        }

        Dictionary<Int32, Int32> WersjeDeklaracji();
        string PobieraniePracownikow(Int32 wersja, Int32 rok);
        string PobierzSQL(Int32 wersja, Int32 Pracownik, Int32 Rok, Int32 WynagrZasadPowNorm);
    }
}
