/*
 * Holds the application-wide view state: view and alert managers, global settings, the active
 * DevExpress skin and the UI culture of threads. The constructor hooks the WinForms
 * thread-exception event and the message-text event of OptimaMessageException, and Dispose unhooks
 * them. It also publishes itself in the static Current field, which SkinThread reads to give other
 * threads the same skin and culture. Skin changes go through ActiveSkinName. A move from a flat to
 * a non-flat skin is only recorded and announced as needing a restart. Flat skins also turn off
 * form skinning and visual styles, deferred until a ViewManager exists.
 */
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Xml.Serialization;
using DevExpress.Utils;
using System.Windows.Forms;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Alerts;
using Optima.Common.Logic.Messages;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Common.MainViewHelpers;
using Optima.Common.View.WinForms.Settings.Global;
using system = System;
using log4net;
using Optima.Common.View.WinForms.Exceptions;
using Optima.Common.Exceptions;
using Optima.Common.Messages;
using ViewContextResources = Priteno.Common.View.WinForms.ViewResources.ViewContextResources;

namespace Optima.Common.View.WinForms {
  /// <summary>
  /// Parameters of current view.
  /// </summary>
  public class ViewContext: IDisposable {
    #region private fields
    private ViewManager _viewManager;
    private Alerts.AlertManager _alertManager;
    private GlobalSettings           _defaultSettings;
    private static string _defaultSkinName= SkinDefaults.DefaultSkin;
    private static bool _defaultSkinSpecified = false;
    /// <summary>
    /// Set when a flat skin is applied before ViewManager exists. ForceDisableVisualStyle does the
    /// deferred work once the root view is available.
    /// </summary>
    private bool _haveToForceDisableVisualStyle = false;
    /// <summary>
    /// Each constructor call sets this to the newest instance. The static SkinThread reads it, so a
    /// ViewContext must exist before that method runs.
    /// </summary>
    internal static ViewContext Current = null;
    /// <summary>
    /// The skin actually applied to the look and feel. _activeSkinOverride holds a requested skin
    /// that cannot take effect without a restart, and ActiveSkinName returns it in preference.
    /// </summary>
    private string c_realActiveSkinName = null;
    private string _activeSkinOverride = string.Empty;
    private readonly ILog _logger = LogManager.GetLogger(typeof(ViewContext));
    /// <summary>
    /// True only during a SetActiveSkin call made with setFromSettings; it selects the wording of
    /// the restart message.
    /// </summary>
    private bool _setFromSettings = false;
    #endregion private fields

    /// <summary>
    /// Default constructor.
    /// </summary>
    public ViewContext() {
      ShowHelpInfo = OptimaContext.Instance.SupervisorMode;
      // The handlers attached here are detached in Dispose.
      System.Windows.Forms.Application.ThreadException += TopLevelExceptionCatcher;
      OptimaMessageException.GetMessageText += GetMessageTextForException;
      Current = this;
    }

    public bool ShowHelpInfo { get; private set; }

    #region Public Properties
    /// <summary>
    /// The instance of <see cref="ViewManager"/> object.
    /// </summary>
    public ViewManager ViewManager {
      get { return _viewManager; }
      set { _viewManager = value; }
    }

    /// <summary>
    /// The instance of <see cref="Alerts.AlertManager"/> object.
    /// </summary>
    public Alerts.AlertManager AlertManager {
      get { return _alertManager; }
      set { _alertManager = value; }
    }
    /// <summary>
    /// Instancja <see cref="OptimaMessageManager"/>
    /// </summary>
    public OptimaMessageManager MessageManager {
      get { return OptimaContext.Instance.MessageManager; }
    }

    //ustawienia globalne aplikacji
    public GlobalSettings GlobalSettings {
      get {
        return _defaultSettings ?? ( _defaultSettings = new GlobalSettings() );
      }
      set {
        _defaultSettings = value;
      }
    }

    public void SetActiveSkin(string skinName, bool setFromSettings = false) {
      _setFromSettings = setFromSettings;
      // The finally resets the flag even if applying the skin throws, so later direct assignments
      // of ActiveSkinName get the plain restart message.
      try {
        ActiveSkinName = skinName;
      } finally {
        _setFromSettings = false;
      }
    }

    public string RealActiveSkinName {
      get {
        return c_realActiveSkinName;
      }
    }

    [Localizable(false)]
    public string ActiveSkinName {
      get {
        return string.IsNullOrEmpty(_activeSkinOverride) ? c_realActiveSkinName : _activeSkinOverride;
      }
      set {
        // Assigning the skin already applied does nothing, and any pending override stays in
        // place.
        if( c_realActiveSkinName != value ) {
          // Leaving a flat skin for a non-flat one is not applied live. The user is told a restart
          // is needed and the request is only kept as the override, so the getter returns it while
          // the real skin stays unchanged.
          if( SkinInfo.IsFlatSkin( c_realActiveSkinName ) && !SkinInfo.IsFlatSkin( value ) ) {
            ViewManager.ShowMessage( MessageType.Information, CurrentSkinMessage( c_realActiveSkinName, value, _setFromSettings ) );
            _activeSkinOverride = value;
          } else {
            // Any other change is applied at once and drops a pending override. A flat skin gets
            // the Flattened style: "Flat" gets flat drawing and every other flat skin gets
            // ultra-flat. Form and MDI form skinning are then switched off.
            _activeSkinOverride = string.Empty;
            c_realActiveSkinName = value;
            DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel(c_realActiveSkinName);
            if (SkinInfo.IsFlatSkin(c_realActiveSkinName))
            {
                lookAndFeel.SetSkinStyle("Flattened");
                if (c_realActiveSkinName == "Flat")
                    lookAndFeel.SetFlatStyle();
                else
                    lookAndFeel.SetUltraFlatStyle();
                DevExpress.Skins.SkinManager.DisableFormSkins();
                DevExpress.Skins.SkinManager.DisableMdiFormSkins();
                if (ViewManager == null) {
                    _haveToForceDisableVisualStyle = true;
                } else {
                  DisableVisualStyle();
                }
            }
            else
            {
                lookAndFeel.SetSkinStyle(c_realActiveSkinName);
            }
            // The prepared look and feel is copied onto UserLookAndFeel.Default only after all
            // style calls on it are made.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.Assign(lookAndFeel);
          }
        }
      }
    }

    private string CurrentSkinMessage( string currentSkin, string desiredSkin, bool setFromSettings ) {
      var result = new system.Text.StringBuilder();
      result.Append( string.Format( ViewContextResources.CurrentlySetSkin, currentSkin ) );
      result.Append( Environment.NewLine );
      result.Append( Environment.NewLine );
      var restartMessage = setFromSettings ?
        string.Format( ViewContextResources.SkinChangeRestartNeededSetFromSettings, desiredSkin ) :
        ViewContextResources.SkinChangeRestartNeeded;
      result.Append( restartMessage );
      return result.ToString();
    }

    private void DisableVisualStyle() {
      // In BRMode nothing is changed. Otherwise the root view is cast to RibbonForm, so it must be
      // one, and visual styles are kept for the client area only.
      if( !OptimaContext.Instance.OptimaAccess.BRMode ) {
        // natywny efekt szkła potrafi przysporzyć sporych kłopotów (szczególnie na XP) 
        ( (DevExpress.XtraBars.Ribbon.RibbonForm)ViewManager.RootView ).AllowFormGlass = DefaultBoolean.False;
        Application.VisualStyleState = System.Windows.Forms.VisualStyles.VisualStyleState.ClientAreaEnabled;
      }
    }

    public void ForceDisableVisualStyle() {
      // The flag is cleared before the work is done, so repeated calls perform the deferred
      // disabling at most once.
      if( _haveToForceDisableVisualStyle ) {
        _haveToForceDisableVisualStyle = false;
        DisableVisualStyle();
      }
    }

    /// <summary>
    /// Ustawia domyślny skin dla wszystkich kontrolek (ale tylko jeden raz)
    /// Jeśli wcześniej nie był ustawiony jakiś skin użytkownika.
    /// </summary>
    public void SetDefaultSkinConsideringCIV(bool civ)
    {
        // The flag is static, so the default is applied once per process, whichever instance calls
        // this. civ chooses the alternative default skin.
        if (_defaultSkinSpecified == false)
        {
            _defaultSkinName = civ ? SkinDefaults.DefaultSkinCiv : SkinDefaults.DefaultSkin;
            _defaultSkinSpecified = true;
            ActiveSkinName = _defaultSkinName;
        }
    }

    public void Dispose() {
      System.Windows.Forms.Application.ThreadException -= TopLevelExceptionCatcher;
      OptimaMessageException.GetMessageText -= GetMessageTextForException;
    }

    private void TopLevelExceptionCatcher( object sender, ThreadExceptionEventArgs e ) {
      // The helper picks the exception to show, which may differ from the one raised. The log gets
      // the invoke exception's details when there is one, else the full text of the raised
      // exception.
      Exception actEx = MessageExceptionHelper.GetExceptionToShow( e.Exception );
      var messageException = actEx as OptimaMessageException;
      var invokeException = actEx as OptimaControlInvokeException;
      _logger.Warn( invokeException != null ? invokeException.Details : e.Exception.ToString() );

      // Without a ViewManager the exception is only logged.
      if( _viewManager != null ) {
        // An UnableToOpenModule message is not shown. Otherwise the branches pick a ShowMessage
        // overload by exception kind, and the root form's cursor is reset either way.
        if( messageException == null || messageException.MessageId != OptimaMessageId.UnableToOpenModule ) { // w tym przypadku nie pokazujemy żadnego komunikatu, bo i tak się znajdzie wyżej 
          if( messageException != null ) {
            ViewManager.ShowMessage( messageException );
          } else if( invokeException != null ) {
            ViewManager.ShowMessage( MessageType.Error, invokeException.Message, string.Empty, string.Empty, string.Empty, invokeException.Details );
          } else if( actEx is System.Runtime.InteropServices.COMException ) {
            ViewManager.ShowMessage( (System.Runtime.InteropServices.COMException)actEx );
          } else {
            ViewManager.ShowMessage( actEx );
          }
        }
        ( (System.Windows.Forms.Form)ViewManager.RootView ).Cursor = System.Windows.Forms.Cursors.Default;
      }
    }

    private void GetMessageTextForException(object sender, MessageTextEventArgs e) {
      // Supplies the text of an OptimaMessageException by looking up its message id and parameters
      // in the message manager.
      e.MessageText = MessageManager.GetMessage(e.OptimaMessageId, e.Parameters).MessageText;
    }
    #endregion Public Properties

    #region Static Members
    /// <summary>
    /// Meant to run on another thread. It sets the culture first, then applies the active skin, or
    /// the static default when none is active, to UserLookAndFeel.Default.
    /// </summary>
    public static void SkinThread() {
      InitThreadCulture(); // dziedziczona przez wątek z wątka głównego

      string  skinName = !string.IsNullOrEmpty( Current.ActiveSkinName ) ? Current.ActiveSkinName : _defaultSkinName;
      switch( skinName ) {
        case "Flat": DevExpress.LookAndFeel.UserLookAndFeel.Default.SetFlatStyle(); break;
        case "UltraFlat": DevExpress.LookAndFeel.UserLookAndFeel.Default.SetUltraFlatStyle(); break;
        default:
          if( DevExpress.Skins.SkinCollectionHelper.IsBonusSkin( skinName ) ) // trzeba ręcznie zarejestrować, bo to zwykły assembly
            DevExpress.UserSkins.BonusSkins.Register();
          DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle( skinName );
          break;
      }
    }

    public static string UiLanguage { get; set; } = string.Empty;

    public static void InitThreadCulture() {
      // An explicit UiLanguage wins. Otherwise pl-PL is forced unless the thread's UI culture name
      // already starts with pl-PL. For example, UiLanguage "en" becomes the specific culture
      // en-US.
      if( !string.IsNullOrEmpty( UiLanguage ) )
        InitThreadCulture( UiLanguage );
      else if( !Thread.CurrentThread.CurrentUICulture.Name.StartsWith( "pl-PL" ) )
        InitThreadCulture( "pl-PL" );
    }

    private static void InitThreadCulture( string name ) {
      var uiCulture = CultureInfo.CreateSpecificCulture( name );
      // Setting the default as well makes threads started later take this UI culture, not only the
      // calling thread.
      CultureInfo.DefaultThreadCurrentUICulture = uiCulture;
      Thread.CurrentThread.CurrentUICulture = uiCulture;
    }

    #endregion
  }
}
