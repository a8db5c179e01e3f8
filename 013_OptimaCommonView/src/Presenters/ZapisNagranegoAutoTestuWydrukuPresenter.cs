/*
 * Saves a recorded auto-test XML document to a file and can then launch it. OnLoad reads the name
 * attribute of the Testy/Test node and builds a display name and a file name from it. Zapisz
 * writes the edited name back into the XML, asks before overwriting an existing file, and writes
 * the file in code page 1250. Uruchom starts the program with the saved file's path.
 */
namespace Optima.Common.View.Presenters
{
    using Optima.Common.Helpers;
    using Optima.Common.Logic.Services;
    using System.IO;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Prezenter
    /// </summary>
    public class ZapisNagranegoAutoTestuWydrukuPresenter : Presenter<IZapisNagranegoAutoTestuWydrukuView>
    {
        public string proponowanaNazwa;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="View">Widok</param>
        public ZapisNagranegoAutoTestuWydrukuPresenter(IZapisNagranegoAutoTestuWydrukuView View)
            : base(View)
        {
            proponowanaNazwa = string.Empty;
        }

        protected override void OnLoad()
        {
            base.OnLoad();
            // The document must have a Testy child with a Test child that carries a nazwa
            // attribute; otherwise this chain fails with a NullReferenceException.
            XmlNode nagranyTest = this.View.NagranyAutoTest.DocumentElement.SelectSingleNode("Testy").SelectSingleNode("Test");
            this.View.Nazwa = string.Format(Properties.Resources.ZapisNagranegoAutoTestuWydrukuPresenter_Modul_0_szczegoly, nagranyTest.Attributes["nazwa"].Value);
            // Runs after View.Nazwa is set, because the file name is built from that value.
            this.View.NazwaPliku = ObliczNazwePliku();
        }

        public string ObliczNazwePliku()
        {
            // ".xml" is added before cleaning, so the whole name, extension included, goes through
            // MakeValidFileName.
            return FileHelper.MakeValidFileName(this.View.Nazwa + ".xml");
        }

        public bool Zapisz()
        {
            // Puts the name, possibly edited in the view, back into the XML before saving, so the
            // file carries the current name.
            this.View.NagranyAutoTest.DocumentElement.SelectSingleNode("Testy").SelectSingleNode("Test").Attributes["nazwa"].Value = this.View.Nazwa;
            // An existing file is overwritten only if the user agrees; on refusal nothing is
            // written, though the XML attribute has already changed.
            if (File.Exists(this.View.Plik))
            {
                if (this.View.ZapytajCzyNadpisacPlik() == false)
                {
                    return false;
                }
            }
            // Writes the document's InnerXml using the Windows-1250 code page.
            File.WriteAllText(this.View.Plik, this.View.NagranyAutoTest.InnerXml, Encoding.GetEncoding(1250));
            return true;
        }

        public void Uruchom()
        {
            // Starts the program with the file path from the view and the argument true, so Zapisz
            // should run first.
            AnalizyWydrukiService.UruchomProgram(string.Empty, this.View.Plik, true);
        }
    }
}
