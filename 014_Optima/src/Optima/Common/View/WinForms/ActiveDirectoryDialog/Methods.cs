/*
 * Declares COM interop interfaces for an object-picker dialog, where InvokeDialog hands back an
 * IDataObject whose GetData fills caller-supplied structs.
 */
using System;
using System.Runtime.InteropServices;

namespace Optima.Common.View.WinForms.ActiveDirectoryDialog;

/// <summary>
/// With InterfaceIsIUnknown, COM calls go by declaration position, so the members here and in
/// IDataObject must keep their order.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("0C87E64E-3B7A-11D2-B9E0-00C04FD8DBF7")]
internal interface IDsObjectPicker
{
    /// <summary>
    /// PreserveSig returns the HRESULT as an int, so callers check it rather than catch exceptions.
    /// </summary>
    [PreserveSig]
    int Initialize(ref PickerTypes.NativeBufferInfo pInitInfo);

    [PreserveSig]
    int InvokeDialog(IntPtr HWND, out IDataObject lpDataObject);
}
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("0000010e-0000-0000-C000-000000000046")]
internal interface IDataObject
{
    [PreserveSig]
    int GetData(ref FormatTypes.LayoutHeader pFormatEtc, ref TransferTypes.NativeTagEntry b);

    /// <summary>
    /// Without PreserveSig, a failing HRESULT is raised as an exception.
    /// </summary>
    void GetDataHere(ref FormatTypes.LayoutHeader pFormatEtc, ref TransferTypes.NativeTagEntry b);

    [PreserveSig]
    int QueryGetData(IntPtr a);

    [PreserveSig]
    int GetCanonicalFormatEtc(IntPtr a, IntPtr b);

    [PreserveSig]
    int SetData(IntPtr a, IntPtr b, int c);

    [PreserveSig]
    int EnumFormatEtc(uint a, IntPtr b);

    [PreserveSig]
    int DAdvise(IntPtr a, uint b, IntPtr c, ref uint d);

    [PreserveSig]
    int DUnadvise(uint a);

    [PreserveSig]
    int EnumDAdvise(IntPtr a);
}
