/*
 * Reads and extends attribute definitions passed as plain objects, and acts only when the object
 * is a CDNTwrb1.DefAtrybut. TryGetFormat and GetValues return the format and the list of values,
 * or None and an empty array for any other object. IsBinaryAttribute builds on TryGetFormat.
 * AddListValue checks a procedure permission for the logged-in user and saves a new value through
 * a freshly loaded copy of the definition. It then refreshes the caller's object so it shows the
 * new value.
 */
using System;
using Optima.Common.Helpers;
using ERPLib = ERP;
using OptimaLib = Optima;


namespace Optima.Common.Logic.Attributes
{
	#region AttributeHelper

	public class AttributeHelper
	{
		#region Methods

		#region Format

		public static bool TryGetFormat( object attributeDefinition, out AttributeFormat format )
		{
			if( attributeDefinition is CDNTwrb1.DefAtrybut attribute )
				try
				{
					// An InvalidCastException while reading the format falls through to None and
					// false.
					format = ( AttributeFormat ) ( ( CDNTwrb1.IDefAtrybut ) attribute ).Format;
					return true;
				}
				catch( InvalidCastException ) { }
			format = AttributeFormat.None;
			return false;
		}

		#endregion
		#region Values

		public static string[] GetValues( object attributeDefinition )
		{
			return
				attributeDefinition is CDNTwrb1.DefAtrybut attribute ?
					CollectionHelper.CreateArray<string>( (CDNBase.IAdoCollection)((CDNTwrb1.IDefAtrybut) attribute).Wartosci, "DAE_Wartosc" ) : new string[ 0 ];
		}

		#endregion
		#region IsBinaryAttribute

		public static bool IsBinaryAttribute( object attributeDefinition )
		{
			return TryGetFormat( attributeDefinition, out AttributeFormat format ) && format == AttributeFormat.Binary;
		}

		#endregion
		#region CanAddListValue | AddListValue

		public static bool CanAddListValue( Optima.Common.Licensing.NoPermissionAction noPermissionAction )
		{
			// Returns false when no one is logged in, without reaching the permission check.
			return OptimaContext.Instance.LoginData != null && OptimaContext.Instance.LoginData.HasPermission( ( ProcedureId ) 25063, noPermissionAction, false );

		}

		public static void AddListValue( object attributeDefinition, string value )
		{
			// Without permission, the method returns without adding anything.
			if( !CanAddListValue(Optima.Common.Licensing.NoPermissionAction.Message) )
				return;

			// Only definitions with Format 3 accept new values. Anything else, or an empty value,
			// throws ArgumentException.
			if( !(attributeDefinition is CDNTwrb1.DefAtrybut) || ((CDNTwrb1.IDefAtrybut)attributeDefinition).Format != 3 )
				throw new ArgumentException( "attributeDefinition" );
			if( string.IsNullOrEmpty( value ) )
				throw new ArgumentException( "value" );

			var session = OptimaContext.Instance.OptimaAccess.CreateSession();
			// The definition is loaded again by its ID in a new session, and the value is saved
			// there rather than through the caller's object.
			var definition = session.CreateObject( "CDN.DefAtrybuty", string.Format( "DeA_DeAId = {0}", ((CDNTwrb1.IDefAtrybut)attributeDefinition).ID ) ) as CDNTwrb1.IDefAtrybut;
			var item = definition.Wartosci.AddNew() as CDNTwrb1.IDefAtrElem;

			if( item != null )
			{
				// When AddNew yields an item, it is saved. Then the caller's value list is
				// reloaded and its definition is resynced by ID so it sees the new row.
				item.Wartosc = value;
				session.Save();
				((CDNBase.IAdoCollection)((CDNTwrb1.IDefAtrybut)attributeDefinition).Wartosci).Reload();
				((CDNBase.ICollection)((CDNTwrb1.IDefAtrybut)attributeDefinition).Session.CreateObject( "CDN.DefAtrybuty" )).Resync( Convert.ToString( ((CDNTwrb1.IDefAtrybut)attributeDefinition).ID ) );
			}
		}

		#endregion

		#endregion

	}

	#endregion
}
