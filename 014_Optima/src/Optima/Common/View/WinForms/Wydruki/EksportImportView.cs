/*
 * Export/import options dialog for printouts (wydruki), backed by an EksportImportPresenter. Check
 * boxes pick the printout groups (standard, user, unattached), and a two-item radio group picks
 * between everything and settings only. The presenter reads and sets these through the
 * IEksportImportWydrukView members. The two file-dialog methods pass a path to presenter.Wykonaj.
 * In a terminal-client session that path is a local temporary file, moved to or from the client
 * with RDPFile.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Optima.Common.Helpers;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.Wydruki;
using RDPFileLib;

namespace Optima.Common.View.WinForms.Wydruki
{
    [View(ViewId.WyplWydrukiEksportImport)]
    public partial class EksportImportView : OpForm, IEksportImportWydrukView
    {
        /// <summary>
        /// Assigned only by the parameterized constructor. After the parameterless one it stays
        /// null, so the click handler and the file-dialog methods need the other constructor.
        /// </summary>
        private EksportImportPresenter presenter;

        /// <summary>
        /// Raised with a null sender and null arguments after the presenter's WykonajEkspInp
        /// returns, and before the form closes.
        /// </summary>
        public event EventHandler EksportWykonany;

        #region Konstruktory

        /// <summary>
        /// Tworzy nową instancję typu EksportImportView
        /// </summary>
        public EksportImportView()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Inicjalizuje nową instancję typu View.
        /// </summary>
        public EksportImportView(ViewContext context, IRepozytoriumWydrukow repozytorium, RodzajeWydrukow rodzajeWydr ,bool TrybEksportowania,bool TylkoWydruki,object Wezel, System.Windows.Forms.Form parentView)
            : base(context)
        {
            InitializeComponent();
            // The presenter is built and initialised only after InitializeComponent. Any calls it
            // makes back into this view, such as Init or the availability setters, then find the
            // controls already created.
            presenter = new EksportImportPresenter(this, rodzajeWydr, repozytorium, TrybEksportowania, TylkoWydruki, Wezel, (object)parentView);
            presenter.Init();
        }

        #region Eventy

        /// <summary>
        /// Zdarzenie wywoływane w momencie kliknięcia w przycisk uxAnuluj.
        /// </summary>
        private void uxAnuluj_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Zdarzenie wywoływane w momencie kliknięcia w przycisk uxWykonaj.
        /// </summary>
        private void uxWykonaj_Click(object sender, EventArgs e)
        {
            // Order matters here: run the operation, notify subscribers, then close. If
            // WykonajEkspInp throws, the event is not raised and the form stays open.
            presenter.WykonajEkspInp();
            if (EksportWykonany != null) EksportWykonany(null, null);
            Close();
        }

        #endregion

        public void OtworzOknoEksportu()
        {
            // A nonzero UseDataFromTerminalClient selects the remote path, where the dialog and
            // the target file live on the terminal client.
            if (presenter.Context.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                string pom = "";
                RDPFileLib.RDPFile RDPFile = new RDPFileLib.RDPFile();
                // The dialog runs on the client side, and pom receives the path chosen there.
                DialogResult res = RDPFile.ShowSaveFileDialog(ref pom, Optima.Common.View.WinForms.Properties.Wydruki_Resources.Pliki_XML + " (*.XML)|*.XML");
                if (res.IsPositive())
                {
                    // Export is written first to a local temporary file. That file is then copied
                    // to the client path in pom and deleted.
                    string safeFile = FileHelper.GetSafeTempFileName(null);
                    presenter.Wykonaj(safeFile);
                    RDPFile.SaveFileToRemoteClient(pom, safeFile);
                    FileInfo to_del = new FileInfo(safeFile);
                    to_del.Delete();
                }
            }
            else
            {
                // Local session: an ordinary save dialog, and the presenter writes straight to the
                // chosen file.
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                //Ustawienie tytułu i filtrowania okna dialogowego zapisu pliku.
                saveFileDialog.Title = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Plik_docelowy_eksportu_do_XML;
                saveFileDialog.Filter = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Plik_XML + " (*.xml)|*.xml";

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    presenter.Wykonaj(saveFileDialog.FileName);
                }
            }
            
        }

        public void OtworzOknoImportu()
        {
            if (presenter.Context.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                string pom = "";
                RDPFileLib.RDPFile RDPFile = new RDPFileLib.RDPFile();
                // The client dialog returns the chosen remote path through pom.
                DialogResult res = RDPFile.ShowOpenFileDialog(out pom, Optima.Common.View.WinForms.Properties.Wydruki_Resources.Pliki_XML + " (*.XML)|*.XML", "");
                if (res.IsPositive())
                {
                    // Import reverses the export order. The client file is uploaded into a local
                    // temporary file, the presenter reads it, and then it is deleted.
                    string safeFile = FileHelper.GetSafeTempFileName(null);
                    RDPFile.UploadFileFromRemoteClient(pom, safeFile);
                    presenter.Wykonaj(safeFile);
                    
                    FileInfo to_del = new FileInfo(safeFile);
                    to_del.Delete();
                    
                }
            }
            else
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Title = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Plik_docelowy_importu_z_XML;
                openFileDialog.Filter = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Plik_XML + " (*.xml)|*.xml";

                // Cancelling the dialog does nothing; Wykonaj is not called.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    presenter.Wykonaj(openFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// The check boxes are set before the radio index. When TylkoUstUzyWydrStd is true, moving
        /// to index 1 raises SelectedIndexChanged, which can override the values just set. For
        /// example, Init(false, true, false, true) with both boxes enabled ends with Standardowe
        /// true and Uzytkownika false.
        /// </summary>
        public void Init(bool Standardowe,bool Uzytkownika,bool Niepodlaczone,bool TylkoUstUzyWydrStd)
        {
            uxStandardowe.Checked = Standardowe;
            uxUzytkownka.Checked = Uzytkownika;
            uxNiepodlaczone.Checked = Niepodlaczone;
            if (TylkoUstUzyWydrStd) uxRodzajEksportu.SelectedIndex = 1;
            else uxRodzajEksportu.SelectedIndex = 0;
        }

        public void TytulOkna(string str)
        {
            Text = str;
        }

        public void Niepodlaczone_Dostepne(bool val)
        {
            uxNiepodlaczone.Enabled = val;
        }

        #region IEksportImportWydrukView

        public bool Standardowe_Dostepne 
        { 
            get 
            { 
                return uxStandardowe.Enabled; 
            }
            set
            {
                uxStandardowe.Enabled = value;
            } 
        }
        public void Uzytkownika_Dostepne(bool val)
        {
            uxUzytkownka.Enabled = val;
        }

        public bool Standardowe 
        { 
            get 
            {
                return uxStandardowe.Checked;
            } 
            set 
            {
                uxStandardowe.Checked = value; 
            } 
        }
        public bool Uzytkownika 
        { 
            get 
            {
                return uxUzytkownka.Checked; 
            } 
            set 
            {
                uxUzytkownka.Checked = value; 
            } 
        }
        public bool Niepodlaczone 
        { 
            get 
            {
                return uxNiepodlaczone.Checked; 
            } 
            set 
            {
                uxNiepodlaczone.Checked = value; 
            } 
        }
        /// <summary>
        /// Index 1 is the second radio item, uxTylkoUstawienia; index 0 is uxWszystko.
        /// </summary>
        public bool TylkoUstUzyWydrStd 
        { 
            get 
            {
                return uxRodzajEksportu.SelectedIndex == 1; 
            } 
            set 
            {
                if (value) uxRodzajEksportu.SelectedIndex = 1;
                else uxRodzajEksportu.SelectedIndex = 0;
            } 
        }

        #endregion

        /// <summary>
        /// Choosing settings-only forces the standard box on and the user box off, but only where
        /// the box is enabled. Switching back to index 0 restores nothing.
        /// </summary>
        private void uxRodzajEksportu_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (uxRodzajEksportu.SelectedIndex == 1)
            {
                if(uxUzytkownka.Enabled) uxUzytkownka.Checked = false;
                if(uxStandardowe.Enabled) uxStandardowe.Checked = true;
            }
        }
    }
}
