/*
 * Fills an IWiadomosc from a mail template without showing a window. LoadTemplate reads the
 * subject and body of one CDN.MailSzablony row. Evaluate then passes the body through a DevExpress
 * rich-edit document server to get HTML, replaces dynamic expressions in the body, the three
 * recipient fields and the subject, and stores a plain-text copy next to the HTML.
 * MailImageUriProvider writes the body's images into a per-instance temporary folder and links
 * them as cid: references; they are attached when the message Format is 1, and the folder is then
 * deleted. Dynamic variables come from the caller or, when none are given, are built from the
 * session login.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Helpers;
using DevExpress.Office.Services;
using DevExpress.Office.Utils;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using FenleTro;
using Optima.Common.Logic.Services;
using ADODB;
using CDNBase;
using SessionVariables;

namespace Optima.Common.View.WinForms.Wydruki.EMail
{
    public class EvaluateMailDynaExprNoWindowHelper
    {
        /// <summary>
        /// Temporary folder for one instance: its path is fixed in the constructor, and each
        /// Evaluate recreates it at the start and deletes it near the end.
        /// </summary>
        private readonly string _sessionMailFolder;

        IDictionary<string, DynamicVariable> _dynamicVariables;
        public IDictionary<string, DynamicVariable> DynamicVariables
        {
            get { return _dynamicVariables; }
            private set { _dynamicVariables = value; }
        }

        private OpRichEditDocumentServerControl _richEditDocumentControl;
        
        private readonly IWiadomosc _wiadomosc;
        private readonly OptimaObjectTypeInfoClass _objectWithDynamicExpression;

        //te dane trzeba rozpmietać zapisaniem z szablon lub innego kontrolki
        private string _temat;
        private string trescHTML;

        public EvaluateMailDynaExprNoWindowHelper(IWiadomosc wiadomosc,
            IDictionary<string, DynamicVariable> dynVar,
            OptimaObjectTypeInfoClass ooti)
        {
            _wiadomosc = wiadomosc;
            // When no variables are passed they are built from the login of the message's session,
            // so the session must then be an IAdoSession.
            DynamicVariables = dynVar ?? new SessionVariableBuilder().BuildVariables(((IAdoSession)wiadomosc.Session).Login);
            _objectWithDynamicExpression = ooti;

            // Removes the last segment of UserAppDataPath and appends "\Message" plus a new Guid,
            // so C:\Data\Prog\1.0 becomes C:\Data\Prog\Message followed by the Guid, and no two
            // instances share a folder.
            _sessionMailFolder = System.Windows.Forms.Application.UserAppDataPath.Substring(0, System.Windows.Forms.Application.UserAppDataPath.LastIndexOf('\\')) + "\\Message" + Guid.NewGuid().ToString();
            _richEditDocumentControl = new OpRichEditDocumentServerControl();
            // Every export of the server document passes through RE_BeforeExport, which sends
            // embedded files to FolderName.
            _richEditDocumentControl.BeforeExport += RE_BeforeExport;
        }

        public EvaluateMailDynaExprNoWindowHelper(IWiadomosc wiadomosc, OptimaObjectTypeInfoClass _ooti) : this(wiadomosc,null, _ooti) { }

        /// <summary>
        /// Loads template id and evaluates it into the message straight away. If the query returns
        /// no row, subject and body stay empty strings and the empty body is still evaluated and
        /// written to the message.
        /// </summary>
        public void LoadTemplate(int id)
        {
            _temat = "";
            trescHTML = "";
            string str = "SELECT [MSz_Temat], [MSz_Tresc], [MSz_TrescHTML] FROM [CDN].[MailSzablony] WHERE MSz_MSzID = " + id.ToString();
            object recordsAffected;
            var rs = ((IAdoSession)_wiadomosc.Session).ConfigConnection.Execute(str, out recordsAffected, 1);
            // Only the first row is read.
            if (!rs.EOF && !rs.BOF)
            {
                rs.MoveFirst();
                _temat = Convert.ToString(rs.Fields["MSz_Temat"].Value);
                trescHTML = Convert.ToString(rs.Fields["MSz_TrescHTML"].Value);
            }

            Evaluate(((IAdoSession)_wiadomosc.Session).Login);
        }

        private string FolderName
        {
            get
            {
                return _sessionMailFolder + "\\ExportedFilesFolder";
            }
        }

        /// <summary>
        /// The order is required: the folders must exist before SaveDocument writes into them, and
        /// the images must be attached before the folder is deleted. The subject is computed after
        /// cleanup because it needs no files.
        /// </summary>
        private void Evaluate(ILogin login)
        {
            CreateFolders();

            // The template body is loaded as the document's RTF content.
            _richEditDocumentControl.RtfText = trescHTML;

            IUriProviderService servise = _richEditDocumentControl.GetService(typeof(DevExpress.Office.Services.IUriProviderService)) as IUriProviderService;
            // A new provider is registered on each Evaluate, so image names restart at Image0 for
            // every message.
            servise.RegisterProvider(new MailImageUriProvider());
            // Saving as HTML writes the page and, through the provider, its images; the page is
            // then read back as the HTML body.
            _richEditDocumentControl.SaveDocument(_sessionMailFolder + "\\htmlMessageText.html", DevExpress.XtraRichEdit.DocumentFormat.Html);

            string trescRich;
            using (StreamReader sr = File.OpenText(_sessionMailFolder + "\\htmlMessageText.html"))  // plik tymczasowy
            {
                trescRich = sr.ReadToEnd();
                sr.Close();
            }

            // If evaluation throws, the HTML is kept as it was before evaluation.
            trescRich = ComputeDynamicExpressionAndGetFormatedText(login, trescRich);

            _wiadomosc.TrescHTML = trescRich;


            //Sprawdzenie pol odbiorcow pod katem dynamicznych wyrazen.
            _wiadomosc.Adresaci = EvaluateOdbiorca(login, _wiadomosc.Adresaci);
            _wiadomosc.DoWiadomosci = EvaluateOdbiorca(login, _wiadomosc.DoWiadomosci);
            _wiadomosc.UkrytyDW = EvaluateOdbiorca(login, _wiadomosc.UkrytyDW);


            //Teraz dla samego htm.
            _richEditDocumentControl.Document.HtmlText = trescRich;
            // Loading the evaluated HTML back into the document yields the plain-text form of the
            // same body for Tresc.
            _wiadomosc.Tresc = _richEditDocumentControl.Document.Text;

            AddImages();

            if (Directory.Exists(_sessionMailFolder))
                Directory.Delete(_sessionMailFolder, true);


            //Tytul z szablonu
            _wiadomosc.Temat = TextWithDynamicExpressionsHelper.ComputeTextWithDynamicExpressions(login,_temat,DynamicVariables,_objectWithDynamicExpression);

            // The recipient subject type and id are resolved from the object's subject and stored
            // together with the object's own id, type and subtype, which ties the message to its
            // source object.
            TypAndId typAndId = new KontrahentHelper().GetCurrentCustomerId(_objectWithDynamicExpression.SubjectType, _objectWithDynamicExpression.SubjectId);
            _wiadomosc.PodmiotAdresatTyp = typAndId.Typ;
            _wiadomosc.PodmiotAdresatID = typAndId.Id;
            _wiadomosc.ObjId = _objectWithDynamicExpression.ID;
            _wiadomosc.ObjType = _objectWithDynamicExpression.Type;
            _wiadomosc.ObjSubType = _objectWithDynamicExpression.SubType;
        }

        /// <summary>
        /// Returns an empty string for a blank field, for a blank result, or for a result equal to
        /// "0"; in every other case it returns the evaluated text.
        /// </summary>
        private string EvaluateOdbiorca(ILogin login, string odbiorca)
        {
            if (odbiorca.IsNullOrBlank())
                return string.Empty;

            // Angle brackets are encoded as HTML entities before the field reaches the HTML
            // evaluator, so "Name <box>" goes in as "Name &lt;box&gt;".
            string adres = odbiorca.Replace("<", "&lt;");
            adres = adres.Replace(">", "&gt;");

            adres = ComputeDynamicExpressionAndGetFormatedText(login, adres);
            if (adres.IsNullOrBlank())
                return string.Empty;

            if (adres.Equals("0"))
                return string.Empty;

            return adres;
        }

        /// <summary>
        /// Attaches every file left in FolderName, but only when the message Format is 1; for any
        /// other format the image files are not attached.
        /// </summary>
        private void AddImages()
        {
            if (_wiadomosc.Format == 1)
            {
                string[] pliki = Directory.GetFiles(FolderName);
                foreach (var file in pliki)
                {
                    _wiadomosc.DodajZalacznik2(file, 10);
                }
            }
        }

        /// <summary>
        /// A leftover folder at the same path is deleted with all its contents, then both folders
        /// are created fresh.
        /// </summary>
        private void CreateFolders()
        {
            if (Directory.Exists(_sessionMailFolder))
                Directory.Delete(_sessionMailFolder, true);
            Directory.CreateDirectory(_sessionMailFolder);
            Directory.CreateDirectory(FolderName);
        }

        /// <summary>
        /// Any exception thrown while computing is caught, and the input text is returned
        /// unchanged.
        /// </summary>
        private string ComputeDynamicExpressionAndGetFormatedText(ILogin login, string text)
        {
            var dynManager = new DynamicExpressionManager(login, text, DynamicVariables, _objectWithDynamicExpression);
            try
            {
                text = dynManager.ComputeHtmlString(text);
            }
            catch
            {
            }

            return text;
        }

        /// <summary>
        /// Runs before each export. It sends exported files to FolderName and, for RTF export,
        /// stops objects from also being written as metafiles.
        /// </summary>
        private void RE_BeforeExport(object sender, DevExpress.XtraRichEdit.BeforeExportEventArgs e)
        {
            e.Options.TargetUri = FolderName;
            DevExpress.XtraRichEdit.Export.RtfDocumentExporterOptions options = e.Options as DevExpress.XtraRichEdit.Export.RtfDocumentExporterOptions;
            if (options != null)
                options.Compatibility.DuplicateObjectAsMetafile = false;
        }

        /// <summary>
        /// Detaches the handler before disposing the document server. Clearing DynamicVariables
        /// also empties a dictionary the caller passed in, because it is the same object. The class
        /// does not implement IDisposable, so this method has to be called explicitly.
        /// </summary>
        public void Dispose()
        {
            if (_richEditDocumentControl != null)
            {
                _richEditDocumentControl.BeforeExport -= RE_BeforeExport;
                _richEditDocumentControl.Dispose();
                _richEditDocumentControl = null;
            }

            if (DynamicVariables != null)
                DynamicVariables.Clear();
        }
    }

    /// <summary>
    /// Writes each image of an exported HTML document to disk and returns a cid: reference named
    /// after that file, numbering images per provider instance.
    /// </summary>
    public class MailImageUriProvider : DevExpress.Office.Services.IUriProvider
    {
        private int _imageCount;
        public MailImageUriProvider()
        {
            _imageCount = 0;
        }

        public string CreateCssUri(string rootUri, string styleText, string relativeUri)
        {
            // Style sheets are not written out; the root URI is returned as it is.
            return rootUri;
        }

        [System.ComponentModel.Localizable(false)]
        public string CreateImageUri(string rootUri, System.Drawing.Image image, string relativeUri)
        {
            ImageFormat f = ImageFormat.Png;

            // Drops the last seven characters of rootUri and saves into the folder that remains,
            // creating it if needed; a rootUri shorter than seven characters throws.
            rootUri = rootUri.Substring(0, rootUri.Length - 7);
            string name = "Image" + _imageCount.ToString();

            // Animated images are saved as GIF and all others as PNG; for example, the third
            // image, if static, becomes Image2.png and is referenced as cid:Image2.png.
            if (ImageAnimator.CanAnimate(image))
            {
                f = ImageFormat.Gif;
                name += ".gif";
            }
            else
                name += ".png";

            if (!Directory.Exists(rootUri))
                Directory.CreateDirectory(rootUri);


            image.Save(rootUri + "\\" + name, f);

            _imageCount++;
            return "cid:" + name;
        }

        [System.ComponentModel.Localizable(false)]
        public string CreateImageUri(string rootUri, OfficeImage image, string relativeUri)
        {
            ImageFormat f = ImageFormat.Png;

            rootUri = rootUri.Substring(0, rootUri.Length - 7);
            string name = "Image" + _imageCount.ToString();

            if (ImageAnimator.CanAnimate(image.NativeImage))
            {
                f = ImageFormat.Gif;
                name += ".gif";
            }
            else if (image.RawFormat == OfficeImageFormat.Jpeg)
            {
                f = ImageFormat.Jpeg;
                name += ".jpg";
            }
            else if (image.RawFormat == OfficeImageFormat.Gif)
            {
                f = ImageFormat.Gif;
                name += ".gif";
            }
            else
                name += ".png";

            if (!Directory.Exists(rootUri))
                Directory.CreateDirectory(rootUri);

            image.NativeImage.Save(rootUri + "\\" + name, f);

            // The counter rises only after a successful save, so a failed save leaves the same
            // name for the next image.
            _imageCount++;
            return "cid:" + name;
        }
    }
}
