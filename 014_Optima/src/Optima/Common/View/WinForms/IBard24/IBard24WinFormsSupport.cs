/*
 * Connects iBard24 logic services to WinForms dialogs and messages, which are owned by the parent
 * form. Most operations first call IBard24Initialize and return false, an empty string, 0 or
 * nothing when it fails. A new file service or iBard object is created for each call. SaveFile
 * chains these steps: GetIBard24Destination (privilege check, folder lookup, duplicate-name
 * dialog), CheckFileNameDuplicate again on the result, then upload, and finally deletion of the
 * local file. Configuration is read from the OptimaContext each time CurrentFolderName is read.
 */
#region

using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.IBard24;
using Optima.Common.View.Common;
using Optima.Common.View.IBard24;
using Optima.Common.View.IBard24.Interfaces;

#endregion


// ReSharper disable once CheckNamespace
namespace Optima.Common.View.WinForms.IBard24
{
  public class IBard24WinFormsSupport : IIBard24WinFormsSupport, IIBard24Initializable
  {
    #region Constructors

    public IBard24WinFormsSupport( IOpForm parentOpForm, OptimaContext optimaContext )
    {
      _parentOpForm = parentOpForm;
      _optimaContext = optimaContext;
    }

    #endregion


    #region Public methods

    /// <summary>
    /// A new IBard24Starter is built on every call, so each operation below runs initialization
    /// again. Its boolean result gates every caller.
    /// </summary>
    public bool IBard24Initialize( string loginPrompt = "", string ibardLogin = "" )
    {
      var starter = new IBard24Starter( _parentOpForm );

      return starter.Initialize( loginPrompt, ibardLogin );
    }

    /// <summary>
    /// Returns false both when the file is missing and when initialization fails, so callers cannot
    /// tell the two apart.
    /// </summary>
    public bool FileExists( long iBard24Id )
    {
      if ( !IBard24Initialize() )
      {
        return false;
      }

      var fileService = new IBard24FileService();

      return fileService.FileExists( iBard24Id );
    }

    public bool FileExists( string iBard24Path )
    {
      if ( !IBard24Initialize() )
      {
        return false;
      }

      var fileService = new IBard24FileService();

      return fileService.FileExists( iBard24Path );
    }

    public bool FileExists( string fileName, string currentFolderName )
    {
      return FileExists( IBard24Path.Combine( currentFolderName, fileName ) );
    }

    /// <summary>
    /// Returns an empty string when the folder is blank or not writable, or when the user cancels
    /// the rename dialog. Returns the unchanged name when no file with that name exists. Callers
    /// treat an empty string as "abort".
    /// </summary>
    public string CheckFileNameDuplicate( string fileName, string currentFolderName )
    {
      if ( currentFolderName.IsNullOrBlank() )
      {
        return string.Empty;
      }

      if ( !CheckFolderWritePrivilage( currentFolderName ) )
      {
        return string.Empty;
      }

      var resultFileName = fileName;

      if ( FileExists( IBard24Path.Combine( currentFolderName, fileName ) ) )
      {
        using ( var f = new IBard24FileNameView( _parentOpForm.Context, currentFolderName ) )
        {
          f.FileName = fileName;
          // The dialog checks each name the user proposes through this callback before accepting
          // it.
          f.CheckIfFileNameIsUnique = FileExistsInSelectedFolder;

          // This is null when the parent is not a Form, and the dialog then gets no explicit
          // owner.
          var parentForm = _parentOpForm as Form;

          resultFileName = f.ShowDialog( parentForm ) == DialogResult.OK ? f.FileName : string.Empty;
        }
      }

      return resultFileName;
    }

    /// <summary>
    /// Returns the path unchanged. Its only effect is a warning when the path is empty.
    /// </summary>
    public string CurrentFolderNameETeczka( string _sPath )
    {
      string _sFolderName = _sPath;

      if ( _sFolderName.IsNullOrEmpty() )
        _parentOpForm.ShowOptimaMessage( OptimaMessageId.FillTheRequiredField, "" );

      return _sFolderName;
    }

    /// <summary>
    /// Example trace for "scan" and ".pdf": the first pass tries scan.pdf. If that exists, the
    /// postfix becomes "_1" and the next pass tries scan_1.pdf, then scan_2.pdf, and so on. Each
    /// check goes through FileExists, which initializes again. The loop gives up with an empty
    /// string when the counter reaches int.MaxValue.
    /// </summary>
    public string FindUniqueFileName( string ocrFolder, string fileName, string fileExt )
    {
      var counter = 0;
      var postfix = string.Empty;

      while ( true )
      {
        counter++;

        var newFileName = fileName + postfix + fileExt;

        if ( !FileExists( IBard24Path.Combine( ocrFolder, newFileName ) ) )
          return newFileName;

        postfix = "_" + counter;

        if ( counter == int.MaxValue )
          return string.Empty;
      }
    }

    public string GetSelectedPath( FilePickerMode pickerMode, string fileName = "" )
    {
      var lookup = new IBard24FileLookup();

      var selectedPath = lookup.GetSelectedPath( _parentOpForm, fileName, pickerMode );

      return selectedPath;
    }

    /// <summary>
    /// Returns 0 when initialization fails, and also when GetFileId throws; the exception is
    /// logged.
    /// </summary>
    public long GetIbardId( string iBardPath )
    {
      if ( !IBard24Initialize() )
      {
        return 0;
      }

      long fileId = 0;
      var ibard = new Optima.Common.Logic.IBard24.IBard24();
      try
      {
        if ( fileId == 0 )
        {
          fileId = ibard.GetFileId( iBardPath );
        }
      }
      catch ( Exception ex )
      {
        var logger = LogManager.GetLogger( typeof( IBard24WinFormsSupport ) );
        logger.Error( ex );
      }

      return fileId;
    }

    #endregion


    #region Public properies

    /// <summary>
    /// Reads the configuration on every access. When no folder is configured it shows a message and
    /// still returns the empty value.
    /// </summary>
    public string CurrentFolderName
    {
      get
      {
        var iBard24Parameters = new IBard24ConfigParameters( _optimaContext );

        var currentFolderName = iBard24Parameters.CurrentFolder;

        if ( currentFolderName.IsNullOrEmpty() )
        {
          _parentOpForm.ShowOptimaMessage( OptimaMessageId.NoCurrentFolderConfigured, "" );
        }

        return currentFolderName;
      }
    }

    /// <summary>
    /// The cast throws InvalidCastException if the parent form does not implement IView.
    /// </summary>
    public IView ParentView => (IView)_parentOpForm;

    #endregion

    public string DownloadFile( long iBardId, string iBardPath )
    {
      if ( !IBard24Initialize() )
      {
        return string.Empty;
      }

      var fileService = new IBard24FileService();

      var localPath = fileService.Download( iBardId, iBardPath );

      return localPath;
    }

    /// <summary>
    ///   Zapisuje plik do iBarda
    /// </summary>
    public void SaveFile( string localPath, string iBard24Path, bool deleteLocalFile = true )
    {
      // Each guard exits silently. Any messages come only from the privilege and lookup steps
      // further down.
      if ( localPath.IsNullOrEmpty() )
        return;

      if ( !File.Exists( localPath ) )
        return;

      if ( !IBard24Initialize() )
        return;

      var destination = GetIBard24Destination( iBard24Path );
      if ( destination.IsNullOrEmpty() )
        return;

      var folder = IBard24Path.GetParentFolderName( destination );

      var fileName = IBard24Path.GetFileName( destination );

      // Runs the privilege and duplicate checks again against the resolved folder. A name already
      // made unique passes through unchanged unless a file with that name has appeared in the
      // meantime.
      fileName = CheckFileNameDuplicate( fileName, folder );

      if ( fileName.IsNullOrEmpty() )
        return;

      var iBardPath = IBard24Path.Combine( folder, fileName );

      var fileService = new IBard24FileService();

      var uploadFileResult = fileService.UploadFileEx( localPath, iBardPath );

      // Runs only after UploadFileEx returns a non-zero id; an exception from the upload, or an
      // id of 0, leaves the local file in place.
      if ( deleteLocalFile && uploadFileResult != 0 )
        FileHelper.DeleteFile( localPath, false );
    }

    /// <summary>
    /// Returns false when initialization fails, when the check throws (the exception is logged) or
    /// when write access is denied. The message is shown in either of the last two cases unless
    /// viewMessage is false.
    /// </summary>
    public bool CheckFolderWritePrivilage( string folderName, bool viewMessage = true )
    {
      if ( !IBard24Initialize() )
      {
        return false;
      }

      var privilageExists = false;
      try
      {
        var ibard24 = new Optima.Common.Logic.IBard24.IBard24();
        privilageExists = ibard24.HasWritePrivilegeInFolder( folderName );
      }
      catch ( Exception ex )
      {
        var logger = LogManager.GetLogger( typeof( IBard24WinFormsSupport ) );

        logger.Error( ex );
      }

      if ( !privilageExists & viewMessage )
      {
        _parentOpForm.ShowOptimaMessage( OptimaMessageId.NoWritePrivageInFolder, folderName );
      }

      return privilageExists;
    }

    private bool FileExistsInSelectedFolder( object a )
    {
      if ( !IBard24Initialize() )
        return false;

      // The argument is converted with ToString and treated as a full iBard path.
      var exists = FileExists( a.ToString() );

      return exists;
    }

    /// <summary>
    ///   Pobiera ścieżkę do której plik ma zostać wysłany
    /// </summary>
    private string GetIBard24Destination( string initialDestination )
    {
      var folderName = IBard24Path.GetParentFolderName( initialDestination );
      var fileName = IBard24Path.GetFileName( initialDestination );

      // If the iBard parser finds no file name, the name is taken with local path rules instead.
      if ( fileName.IsNullOrEmpty() )
        fileName = Path.GetFileName( initialDestination );

      // When no folder was given or the folder is not writable, the user picks one through the
      // lookup. A denied folder shows its privilege message first. An empty choice ends with an
      // empty destination.
      if ( folderName.IsNullOrEmpty() || !CheckFolderWritePrivilage( folderName ) )
      {
        var lookup = new IBard24FileLookup();
        folderName = lookup.GetSelectedPath( _parentOpForm, false );
      }

      if ( folderName.IsNullOrEmpty() )
        return string.Empty;

      fileName = CheckFileNameDuplicate( fileName, folderName );

      if ( fileName.IsNullOrEmpty() )
        return string.Empty;

      var destination = IBard24Path.Combine( folderName, fileName );

      return destination;
    }    

    #region Fields

    private readonly OptimaContext _optimaContext;
    private readonly IOpForm _parentOpForm;

    #endregion
  }
}
