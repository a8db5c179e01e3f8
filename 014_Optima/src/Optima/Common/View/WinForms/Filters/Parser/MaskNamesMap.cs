using DevExpress.XtraEditors.Mask;
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Filters.Parser;

	/// <summary>
	/// Mapowanie nazw masek z <see cref="MaskType"/> do <see cref="DevExpress.XtraEditors.Mask.MaskType"/>.
	/// </summary>
	public static class MaskNamesMap
	{
		/// <summary>
		/// Filled once by the static constructor and never modified afterwards, so concurrent reads
		/// need no locking.
		/// </summary>
		private static Dictionary<Logic.Filters.Parser.MaskType, DevExpress.XtraEditors.Mask.MaskType> map;

		/// <summary>
		/// Zwraca typ maski DevExpress odpowiadający lokalnemu typowi maski.
		/// </summary>
		public static DevExpress.XtraEditors.Mask.MaskType GetName(Logic.Filters.Parser.MaskType maskType)
		{			
			return map[maskType];
		}

		static MaskNamesMap()
		{
			map = new Dictionary<Logic.Filters.Parser.MaskType, DevExpress.XtraEditors.Mask.MaskType>();
			map.Add(Logic.Filters.Parser.MaskType.IntegerMask,  DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret);
			map.Add(Logic.Filters.Parser.MaskType.BigIntMask, DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret);
			map.Add(Logic.Filters.Parser.MaskType.NumericMask7, DevExpress.XtraEditors.Mask.MaskType.Custom);			
			map.Add(Logic.Filters.Parser.MaskType.DecimalMask, DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret);			
			map.Add(Logic.Filters.Parser.MaskType.DoubleMask, DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret);
			map.Add(Logic.Filters.Parser.MaskType.DateMask, DevExpress.XtraEditors.Mask.MaskType.None);
			map.Add(Logic.Filters.Parser.MaskType.TimeMask, DevExpress.XtraEditors.Mask.MaskType.Numeric);
			map.Add(Logic.Filters.Parser.MaskType.DateTimeMask, DevExpress.XtraEditors.Mask.MaskType.RegEx);
			map.Add(Logic.Filters.Parser.MaskType.DateTimeMask2, DevExpress.XtraEditors.Mask.MaskType.Regular);
			map.Add(Logic.Filters.Parser.MaskType.TimeSpanMask, DevExpress.XtraEditors.Mask.MaskType.Simple);
		}
	}
