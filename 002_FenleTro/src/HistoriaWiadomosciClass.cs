/*
 * Wraps a creatable COM object that exposes one item with getter-only fields such as name,
 * description, dates, subject type and id, value, currency and e-mail addresses. Every member is
 * extern and is forwarded by the runtime to the COM object. The object is bound to a session
 * through InitializeSession and to an ADO recordset through InitializeRS. It takes part in saving,
 * verification, state exchange and delete notifications through the matching interfaces. Several
 * interfaces declare members with the same name, so explicit implementations sit beside the public
 * ones, each mapped to its own interface slot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;
using ADODB;
using CALREBEXBase;
using CALREBEXLib;

namespace FenleTro;

/// <summary>
/// As with the collection class, the Guid is the class identifier used on new, and FCanCreate marks
/// the class as creatable in the type library.
/// </summary>
[Guid("DDE62176-B431-4967-91D0-4918CF21BFD8")]
[ComImport]
[ClassInterface(ClassInterfaceType.None)]
[TypeLibType(TypeLibTypeFlags.FCanCreate)]
public class HistoriaWiadomosciClass : IHistoriaWiadomosci, HistoriaWiadomosci, IProvideClassInfo, IProvideClassInfo2, ISupportErrorInfo, IInitializeSession, IInitializeRS, ISessionable, ISaveable, IIdentity, IOptimaObjectTypeInfo, IStateable, IVerifiable, IOnDeleteObject
{
	/// <summary>
	/// Dispatch id 9 matches Verify on IHistoriaWiadomosci. IVerifiable.Verify below is a separate
	/// slot with the same name.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(9)]
	public extern virtual void Verify();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(14)]
	public extern virtual void InitializeParent([In][MarshalAs(UnmanagedType.IDispatch)] object _rParent);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public extern virtual void GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(TypeToTypeInfoMarshaler))] out Type ppTI);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void IProvideClassInfo2.GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(TypeToTypeInfoMarshaler))] out Type ppTI);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public extern virtual void GetGUID([In] uint dwGuidKind, out Guid pGUID);

	/// <summary>
	/// The signature has no PreserveSig, so a success HRESULT such as S_FALSE returns normally and
	/// cannot be told apart from S_OK here; only failures throw.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public extern virtual void InterfaceSupportsErrorInfo([In] ref Guid riid);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public extern virtual SessionType InitializeSession([In][MarshalAs(UnmanagedType.Interface)] ISession pSession);

	/// <summary>
	/// All four arguments go to the COM object: the recordset and the collection as interface
	/// pointers, the prefix as a BSTR, and _iReason as an InitializeType value.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public extern virtual void InitializeRS([In][MarshalAs(UnmanagedType.Interface)] Recordset pRS, [In] InitializeType _iReason, [In][MarshalAs(UnmanagedType.BStr)] string _sPrefix, [In][MarshalAs(UnmanagedType.Interface)] ICollection _pCollection);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[return: MarshalAs(UnmanagedType.Interface)]
	public extern virtual Recordset get_Recordset();

	extern ISession ISessionable.Session
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	[MethodImpl(MethodImplOptions.InternalCall)]
	public extern virtual void RemoveObjectsFromSession();

	extern int ISaveable.ROSaveMode
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set;
	}

	[MethodImpl(MethodImplOptions.InternalCall)]
	public extern virtual void OnSave([In] SaveType _iAction);

	/// <summary>
	/// IIdentity.ID and IOptimaObjectTypeInfo.ID below are distinct explicit properties with their
	/// own COM slots. Each is reachable only by casting to its interface.
	/// </summary>
	extern int IIdentity.ID
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	public extern virtual int get_Type();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	public extern virtual int get_SubType();

	extern int IOptimaObjectTypeInfo.ID
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[return: MarshalAs(UnmanagedType.BStr)]
	public extern virtual string get_Name();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[return: MarshalAs(UnmanagedType.BStr)]
	public extern virtual string get_Description();

	/// <summary>
	/// The DateTime results here and below are marshaled from COM DATE values, which is the default
	/// for DateTime in COM interop.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	public extern virtual DateTime get_Date();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	public extern virtual DateTime get_DateLimit();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	public extern virtual int get_SubjectType();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	public extern virtual int get_SubjectId();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	public extern virtual double get_Value();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[return: MarshalAs(UnmanagedType.BStr)]
	public extern virtual string get_Currency();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[return: MarshalAs(UnmanagedType.BStr)]
	public extern virtual string get_EMailTo();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[return: MarshalAs(UnmanagedType.BStr)]
	public extern virtual string get_EMailCC();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	public extern virtual int get_ModOpeId();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[return: MarshalAs(UnmanagedType.BStr)]
	public extern virtual string get_FullNumber();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	public extern virtual DateTime get_BirthDate();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[return: MarshalAs(UnmanagedType.BStr)]
	public extern virtual string get_Pesel();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[return: MarshalAs(UnmanagedType.BStr)]
	public extern virtual string get_PasswordForPrintout();

	/// <summary>
	/// State is read and written as an IDispatch object, so its value is whatever COM object the
	/// implementation hands over.
	/// </summary>
	extern object IStateable.State
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		get;
		[MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		[param: MarshalAs(UnmanagedType.IDispatch)]
		set;
	}

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void IVerifiable.Verify();

	/// <summary>
	/// Both delete notifications take the collection as an IDispatch object.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public extern virtual void WillDelete([In][MarshalAs(UnmanagedType.IDispatch)] object pCollection);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public extern virtual void DeleteCompleted([In][MarshalAs(UnmanagedType.IDispatch)] object pCollection);
}
