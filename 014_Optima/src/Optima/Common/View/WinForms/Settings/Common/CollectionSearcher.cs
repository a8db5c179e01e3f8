/*
 * Helpers for settings code: looking up a persisted-settings control by its WinForms Name, and
 * comparing two string collections by content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Settings.View;

namespace Optima.Common.View.WinForms.Settings.Common 
{
	public class CollectionSearcher
	{
		public IPersistDefaultSettings FindControlByName( ICollection<IPersistDefaultSettings> list, String name )
		{
			foreach( IPersistDefaultSettings controlWithCachedValues in list )
			{
				string controlName = ( controlWithCachedValues as Control ).Name;
				if (controlName == name)
					return controlWithCachedValues;
			}
			// The first control whose Name matches wins; null means no match.
			return null;
		}

		public bool EqualsStringCollections(ICollection<String> coll1, ICollection<String> coll2)
		{
			// Equal counts plus every item of coll1 present in coll2; occurrences are not counted,
			// so {a, a, b} and {a, b, b} compare equal.
			if( coll1.Count != coll2.Count )
				return false;
			foreach( string key in coll1 )
			{
				if( !coll2.Contains( key ) )
					return false;
			}
			return true;
		}
	}
}
