/*
 * COM-visible contracts for a web declaration form. IDeklaracjaWeb drives the form with
 * int-returning commands and sets the declaration type and version. It moves data in by path or as
 * JSON and reads back XML and change flags. IDeklaracjaWebActionObject, set through
 * ActionInOptimaObject, carries context and runs an action, and UrlParamType lists URL parameter
 * kinds.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Optima.Common.Logic.Services.DeklaracjeWeb
{
  [Guid("A78ED82B-3F54-4DB7-AAAB-03174E702D9E"), ComVisible(true)]
  public interface IDeklaracjaWeb
  {
    int Add();

    int Edit();

    int Cancel();

    int Preview();

    int Recalculate();
    int Correction();
    int Print(string _printerName);

    int Export(string _filePath);

    string GeneratXmlEDeclaration();

    void SetDeklarationType(int _type, int _version);

    byte[] DeclarationDefinition
    {
      get; set;
    }

    int Supported
    {
      get;
    }
    
    /// <summary>
    /// GetData and SetData address values by a string path and pass them as object.
    /// </summary>
    object GetData(string _dataPath);

    void SetData(string _dataPath, object _value);

    bool ShowUserInterface
    {
      get; set;
    }

    string FilledFormJson
    {
      get;set;
    }

    string InputDataJson
    {
      get; set;
    }

    /// <summary>
    /// Read-only, like InputDataHash, DocumentChangesAccepted and ModuleFileName below.
    /// </summary>
    string EDeclarationCompliantXmlForm
    {
      get;
    }

    int InstantSubmit
    {
      get; set;
    }

    bool DocumentChanged
    {
      get; set;
    }

    string InputDataHash
    {
      get;
    }
    bool DocumentChangesAccepted
    {
      get;
    }
    string ModuleFileName
    {
      get;
    }
    int MaxTryToGetFilledForm
    {
      get; set;
    }
    IDeklaracjaWebActionObject ActionInOptimaObject
    {
      get; set;
    }
  }

  [Guid("44FB557E-489C-4B10-89EB-3BC5466BF082"), ComVisible(true)]
  public interface IDeklaracjaWebActionObject
  {
    object ViewManager
    {
      get; set;
    }
    int EmployeeId
    {
      get; set;
    }
    string Symbol
    {
      get; set;
    }
    string Token
    {
      get; set;
    }
    bool CanNavigate
    {
      get; set;
    }
    /// <summary>
    /// Nullable, so null is allowed beside Next and Previous.
    /// </summary>
    Common.NavigationType? NavigationType
    {
      get; set;
    }
    void Run(object parameters);
  }
  /// <summary>
  /// Members are lower-case; none is 0, the enum's default value.
  /// </summary>
  public enum UrlParamType
  {
    none,
    docversys,
    docver,
    doc,
    token,
    key,
    docvertoken
  }
  
}
