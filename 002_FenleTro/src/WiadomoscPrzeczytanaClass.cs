/*
 * Exposes a COM-created object to .NET code. Every member is an extern InternalCall, so each
 * method call, property read or assignment is passed by the runtime to the underlying COM
 * instance, and no logic runs in managed code. The getters return the record's fields after
 * converting COM types to .NET types: BSTR becomes string and DATE becomes DateTime. The session,
 * recordset, save, verify, state and delete members are the lifecycle entry points that the owning
 * code calls. Some members are declared both publicly and as explicit interface implementations,
 * so callers can reach them through whichever interface they hold.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CALREBEXBase;
using CALREBEXLib;
using ADODB;

namespace FenleTro
{
	/// <summary>
	/// Creatable COM class identified by the CLSID in the Guid attribute. ClassInterfaceType.None
	/// means no class interface is generated, so callers go through the implemented interfaces.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("C49887C9-F818-4A49-A97A-5B04303FC2C4")]
	public class WiadomoscPrzeczytanaClass : IWiadomoscPrzeczytana, WiadomoscPrzeczytana, IProvideClassInfo, IProvideClassInfo2, ISupportErrorInfo, IInitializeSession, IInitializeRS, ISessionable, ISaveable, IIdentity, IOptimaObjectTypeInfo, IStateable, IVerifiable, IOnDeleteObject
	{
		/// <summary>
		/// The public Verify carries DispId 9 for late-bound IDispatch callers, and
		/// IVerifiable.Verify further down serves callers holding that interface. A failure HRESULT
		/// from the COM side surfaces as an exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(9)]
		public virtual extern void Verify();

		/// <summary>
		/// The parent is marshaled as IDispatch, so the argument must be a COM-visible object that
		/// exposes IDispatch.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(14)]
		public virtual extern void InitializeParent([In][MarshalAs(UnmanagedType.IDispatch)] object _rParent);

		/// <summary>
		/// IProvideClassInfo2 extends IProvideClassInfo, so GetClassInfo is declared again
		/// explicitly below. The custom marshaler turns the returned ITypeInfo into a managed Type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out Type ppTI);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IProvideClassInfo2.GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out Type ppTI);

		/// <summary>
		/// dwGuidKind selects which GUID the object reports, and the GUID comes back through pGUID.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetGUID([In] uint dwGuidKind, out Guid pGUID);

		/// <summary>
		/// Standard ISupportErrorInfo entry: it tells COM callers whether riid supports rich error
		/// information.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void InterfaceSupportsErrorInfo([In] ref Guid riid);

		/// <summary>
		/// Attaches the object to a session and returns the SessionType value chosen by the COM
		/// side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern SessionType InitializeSession([In][MarshalAs(UnmanagedType.Interface)] ISession pSession);

		/// <summary>
		/// Loads the object from an ADO Recordset. _iReason is an InitializeType value, _sPrefix
		/// travels as a BSTR, and the collection is passed as an interface pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void InitializeRS([In][MarshalAs(UnmanagedType.Interface)] Recordset pRS, [In] InitializeType _iReason, [In][MarshalAs(UnmanagedType.BStr)] string _sPrefix, [In][MarshalAs(UnmanagedType.Interface)] ICollection _pCollection);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[SpecialName]
		public virtual extern Recordset get_Recordset();

		/// <summary>
		/// Declared explicitly, so Session can be read only through an ISessionable reference.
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
		/// Explicit ISaveable property with a getter and a setter. The int value is passed to the
		/// COM object unchanged.
		/// </summary>
		extern int ISaveable.ROSaveMode
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void OnSave([In] SaveType _iAction);

		/// <summary>
		/// IIdentity and IOptimaObjectTypeInfo both declare ID, so both are explicit. The interface
		/// you cast to decides which ID is read.
		/// </summary>
		extern int IIdentity.ID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Type, SubType and the other int getters are property accessors marked SpecialName and
		/// take no arguments.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern int get_Type();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern int get_SubType();

		extern int IOptimaObjectTypeInfo.ID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// String getters such as Name, Description, EMailTo and Pesel marshal a COM BSTR into a
		/// .NET string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[SpecialName]
		public virtual extern string get_Name();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[SpecialName]
		public virtual extern string get_Description();

		/// <summary>
		/// Date, DateLimit and BirthDate convert the COM DATE value into a DateTime.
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

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern int get_SubjectId();

		/// <summary>
		/// Value comes back as a double, while Currency is read separately as a string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern double get_Value();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[SpecialName]
		public virtual extern string get_Currency();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[SpecialName]
		public virtual extern string get_EMailTo();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[SpecialName]
		public virtual extern string get_EMailCC();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern int get_ModOpeId();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[SpecialName]
		public virtual extern string get_FullNumber();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern DateTime get_BirthDate();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[SpecialName]
		public virtual extern string get_Pesel();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[SpecialName]
		public virtual extern string get_PasswordForPrintout();

		/// <summary>
		/// State is read and written as IDispatch, so any object assigned to it must be
		/// COM-visible.
		/// </summary>
		extern object IStateable.State
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[SpecialName]
			get;

			[MethodImpl(MethodImplOptions.InternalCall)]
			[SpecialName]
			[param: In]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

		/// <summary>
		/// Explicit IVerifiable counterpart of the public Verify declared at the top.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IVerifiable.Verify();

		/// <summary>
		/// WillDelete and DeleteCompleted both receive the collection as IDispatch and are exposed
		/// through IOnDeleteObject.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void WillDelete([In][MarshalAs(UnmanagedType.IDispatch)] object pCollection);

		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void DeleteCompleted([In][MarshalAs(UnmanagedType.IDispatch)] object pCollection);
	}
}
