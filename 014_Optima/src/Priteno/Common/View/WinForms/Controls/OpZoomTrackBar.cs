/*
 * DevExpress zoom track bar that uses its own repository item and can store its Value as a default
 * setting. The static constructor registers OpZoomTrackBarRepositoryItem before any instance
 * exists, and EditorTypeName returns the matching name.
 */
using System.ComponentModel;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Settings.View;

using ControlSettingPersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode;
using IControlSettings = Optima.Common.View.WinForms.Settings.View.IControlSettings;
using IPersistDefaultSettings = Optima.Common.View.WinForms.Settings.View.IPersistDefaultSettings;
namespace Priteno.Common.View.WinForms.Controls
{
  [ToolboxItem(true)]
  public class OpZoomTrackBar : DevExpress.XtraEditors.ZoomTrackBarControl, IPersistDefaultSettings
  {
    static OpZoomTrackBar()
    {
      OpZoomTrackBarRepositoryItem.Register();
    }

    public OpZoomTrackBar()
    {
      // Starts at Never, matching the DefaultValue attribute below.
      PersistenceMode = ControlSettingPersistenceMode.Never;
    }

    #region Properties

    /// <summary>
    /// Nazwa zarejestrowanego repository
    /// </summary>
    public override string EditorTypeName
    {
      get { return "OpZoomTrackBar"; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Properties")]
    public new OpZoomTrackBarRepositoryItem Properties
    {
      // Null if the base editor properties are not an OpZoomTrackBarRepositoryItem.
      get { return base.Properties as OpZoomTrackBarRepositoryItem; }
    }

    [DefaultValue(ControlSettingPersistenceMode.Never)]
    [Category("Settings"), Description("Czy zapamiętywać ustawienia dla kontrolki")]
    public ControlSettingPersistenceMode PersistenceMode { get; set; }

    #endregion

    #region Public methods

    /// <summary>
    /// Zapisz ustawienia domyślne
    /// </summary>
    /// <param name="settings">Ustawienia</param>
    public void SaveDefaultSettings(IControlSettings settings)
    {
      // Stored with invariant culture, so a Value of 150 becomes "150" whatever the user's locale.
      settings.Default = System.Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Załaduj ustawienia domyślne
    /// </summary>
    /// <param name="settings">Ustawienia</param>
    public void LoadDefaultSettings(IControlSettings settings)
    {
      // Reads an integer under an empty key, passing the current Value, and assigns the result
      // back to Value.
      Value = settings.GetInt32(string.Empty, Value);
    }

    #endregion
  }
}
