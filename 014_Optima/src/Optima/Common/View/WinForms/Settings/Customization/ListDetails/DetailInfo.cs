/*
 * Holds a detail control with its DetailType and the data field it shows; DetailsHandler builds
 * these for text fields, and for lists with a null field name.
 */
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.Customization.ListDetails
{
	public class DetailInfo
	{
		private readonly Control _control;
		private readonly DetailType _type;
		private readonly string _fieldName;

		public DetailInfo(Control control, DetailType type, string fieldName)
		{
			_control = control;
			_type = type;
			_fieldName = fieldName;
		}

		public Control Control { get { return _control; } }
		public DetailType Type { get { return _type; } }
		public string FieldName { get { return _fieldName; } }
	}
}
