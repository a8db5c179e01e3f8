using System.Windows.Forms;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Properties;

namespace Priteno.Common.View.WinForms
{
	/// <summary>
	/// Okno z dołączonym paskiem przycisków.
	/// </summary>
	public partial class OpFormForParams
	{
		#region Delegates and Events

		#endregion Delegates and Events

		#region Nested Types

		#endregion Nested Types

		#region Structures

		#endregion Structures

		#region Constants

		#endregion Constants

		#region Static Fields

		#endregion Static Fields

		#region Fields

		#endregion Fields

		#region Events and Handlers

		#endregion Events and Handlers

		#region Overridden Properties

		#endregion Overridden Properties

		#region Properties

		#endregion Properties

		#region Constructors

		#endregion Constructors

		#region Indexers

		#endregion Indexers

		#region Static Methods

		#endregion Static Methods

		#region Methods

		#region Public Methods

		#endregion Public Methods

		#region Private Methods

		#endregion Private Methods

		#region Utility Methods

		#endregion Utility Methods

		#endregion Methods
	}
}
