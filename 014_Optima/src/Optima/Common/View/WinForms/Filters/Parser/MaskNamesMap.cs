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
			// One entry per member of Logic.Filters.Parser.MaskType; the four date/time kinds all use the advancing caret.
			map.Add(Logic.Filters.Parser.MaskType.None, DevExpress.XtraEditors.Mask.MaskType.None);
			map.Add(Logic.Filters.Parser.MaskType.Date, DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret);
			map.Add(Logic.Filters.Parser.MaskType.AdvancedDate, DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret);
			map.Add(Logic.Filters.Parser.MaskType.Time, DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret);
			map.Add(Logic.Filters.Parser.MaskType.AdvancedTime, DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret);
			map.Add(Logic.Filters.Parser.MaskType.Numeric, DevExpress.XtraEditors.Mask.MaskType.Numeric);
			map.Add(Logic.Filters.Parser.MaskType.Regex, DevExpress.XtraEditors.Mask.MaskType.RegEx);
			map.Add(Logic.Filters.Parser.MaskType.Regular, DevExpress.XtraEditors.Mask.MaskType.Regular);
			map.Add(Logic.Filters.Parser.MaskType.Simple, DevExpress.XtraEditors.Mask.MaskType.Simple);
			map.Add(Logic.Filters.Parser.MaskType.Custom, DevExpress.XtraEditors.Mask.MaskType.Custom);
		}
	}
