/*
 * Declares a dual COM interface with one call, Verify, reached at dispatch id 9.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenleTro;

[ComImport]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("C3B172A5-E144-42E2-9673-D65A83676974")]
public interface IFolderWiadomosci
{
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(9)]
	void Verify();
}
