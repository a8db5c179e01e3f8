/*
 * Dual COM interface that late-bound callers reach through the fixed DispIds 1 to 3 and
 * early-bound callers through the GUID.
 */
using System;
using System.Runtime.InteropServices;
using CDNBase;

namespace Optima.Common.Logic.DrukarkaFiskalna
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("77C3FB9C-2D90-42d2-8C52-270D8397900F")]
    public interface IFiskalizacja_DOTNET
    {
        /// <summary>
        /// The DispIds and the GUID must stay as they are, or registered COM callers bind to the
        /// wrong member.
        /// </summary>
        [DispId(1)]
        void put_Login(ILogin newVal);
        [DispId(2)]
        void raw_Fiskalizuj(Int64 _TrnId);
        [DispId(3)]
        Boolean CzyJestFiskalnaDOTNET(ILogin newVal);
    }
}
