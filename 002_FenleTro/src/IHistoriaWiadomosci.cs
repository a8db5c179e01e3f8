/*
 * Declares a dual COM interface implemented by HistoriaWiadomosciClass. Member order sets the
 * vtable slots, so Verify must stay before InitializeParent.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenleTro;

[ComImport]
[Guid("FF6B4AD3-725A-4644-A21A-C64FA54E57F0")]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
public interface IHistoriaWiadomosci
{
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(9)]
	void Verify();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(14)]
	void InitializeParent([In][MarshalAs(UnmanagedType.IDispatch)] object _rParent);
}
