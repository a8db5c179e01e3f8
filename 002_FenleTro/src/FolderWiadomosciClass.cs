/*
 * Declares a managed view of a COM class so .NET code can create it and call it through many
 * interfaces, with every member an extern InternalCall stub carried out by the COM object. The
 * object can take a session and an ADODB recordset with a reason, a prefix and an owning
 * collection. It exposes read-only values such as name, description, dates, subject ids, a numeric
 * value, currency, e-mail fields and identity numbers. It also takes part in saving, state
 * exchange, verification and two delete callbacks that receive the collection as IDispatch.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;
using ADODB;
using CALREBEXBase;
using CALREBEXLib;

namespace FenleTro
{
	/// <summary>
	/// ComImport with this Guid makes new FolderWiadomosciClass() create the COM class registered
	/// under that CLSID, and ClassInterfaceType.None means callers reach it only through the listed
	/// interfaces.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("9A59F254-97F6-4BF5-8515-02B72F90D8CA")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public class FolderWiadomosciClass : IFolderWiadomosci, FolderWiadomosci, IProvideClassInfo, IProvideClassInfo2, ISupportErrorInfo, IInitializeSession, IInitializeRS, ISessionable, ISaveable, IIdentity, IOptimaObjectTypeInfo, IStateable, IVerifiable, IOnDeleteObject
	{
		/// <summary>
		/// The public Verify carries DispId 9. IVerifiable.Verify is declared separately as an
		/// explicit member, so a call through that interface binds to the IVerifiable slot.
		/// </summary>
		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Verify();

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(TypeToTypeInfoMarshaler))] out Type ppTI);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IProvideClassInfo2.GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(TypeToTypeInfoMarshaler))] out Type ppTI);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetGUID([In] uint dwGuidKind, out Guid pGUID);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void InterfaceSupportsErrorInfo([In] ref Guid riid);

		/// <summary>
		/// Hands the COM object an ISession pointer and returns the SessionType it reports.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern SessionType InitializeSession([In][MarshalAs(UnmanagedType.Interface)] ISession pSession);

		/// <summary>
		/// Passes the recordset, an InitializeType reason, a BSTR prefix and the owning ICollection
		/// to the object in one call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void InitializeRS([In][MarshalAs(UnmanagedType.Interface)] Recordset pRS, [In] InitializeType _iReason, [In][MarshalAs(UnmanagedType.BStr)] string _sPrefix, [In][MarshalAs(UnmanagedType.Interface)] ICollection _pCollection);

		[SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern Recordset get_Recordset();

		/// <summary>
		/// Session and ROSaveMode are explicit, so they can be reached only by casting to
		/// ISessionable or ISaveable.
		/// </summary>
		extern ISession ISessionable.Session
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void RemoveObjectsFromSession();

		/// <summary>
		/// ROSaveMode is an integer read/write property, with getter and setter each marshaled as
		/// its own COM call.
		/// </summary>
		extern int ISaveable.ROSaveMode
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void OnSave([In] SaveType _iAction);

		/// <summary>
		/// IIdentity.ID and IOptimaObjectTypeInfo.ID are separate explicit members, so each
		/// interface's ID is a distinct COM call even though both return int.
		/// </summary>
		extern int IIdentity.ID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int get_Type();

		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int get_SubType();

		extern int IOptimaObjectTypeInfo.ID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// The string getters return BSTR values converted to .NET strings. No setters are
		/// declared, so from managed code these values are read-only.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern string get_Name();

		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern string get_Description();

		/// <summary>
		/// The DateTime getters return values that interop converts from the COM DATE type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern DateTime get_Date();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern DateTime get_DateLimit();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern int get_SubjectType();

		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int get_SubjectId();

		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_Value();

		[return: MarshalAs(UnmanagedType.BStr)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern string get_Currency();

		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern string get_EMailTo();

		[SpecialName]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern string get_EMailCC();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern int get_ModOpeId();

		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern string get_FullNumber();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern DateTime get_BirthDate();

		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Pesel();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[SpecialName]
		public virtual extern string get_PasswordForPrintout();

		/// <summary>
		/// State is a read/write IDispatch object reached only by casting to IStateable.
		/// </summary>
		extern object IStateable.State
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVerifiable.Verify();

		/// <summary>
		/// WillDelete and DeleteCompleted each receive the collection as an IDispatch object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void WillDelete([In][MarshalAs(UnmanagedType.IDispatch)] object pCollection);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void DeleteCompleted([In][MarshalAs(UnmanagedType.IDispatch)] object pCollection);
	}
}
