using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.Logic.JPK;
using System;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.JPK
{

    /// <summary>
    /// Klasa mapuje sie na obiekt JPK w pakiecie OP_JPKLIB
    /// </summary>
    [ComVisible(true)]
    [ProgId("CDNNET.JPK")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B68F5931-8467-454B-B1BE-A089325DDE76")]
    public class JpkVersionReader
    {
        /// <summary>
        /// Every property below forwards to the handler, which reads and writes the library object
        /// by reflection.
        /// </summary>
        private JpkVersionReaderHandler handler;

        public JpkVersionReader()
        {
            // The handler constructor throws when the JPK library, its reader type or an instance
            // is missing, so creating this COM object fails too.
            handler = new JpkVersionReaderHandler(OptimaContext.Instance.Data);
        }


        /// <summary>
        /// Ścieżka do pliku
        /// </summary>
        public string File
        {
            // An unknown property name in the loaded library makes both get and set throw with the
            // property name as the message.
            get { return handler.File; }
            set { handler.File = value; }
        }

        /// <summary>
        /// Data od
        /// </summary>
        public DateTime DateOd
        {
            get { return handler.DateOd; }
            set { handler.DateOd = value; }
        }

        /// <summary>
        /// Data do
        /// </summary>
        public DateTime DateDo
        {
            get { return handler.DateDo; }
            set { handler.DateDo = value; }
        }

        /// <summary>
        /// Wariant JPK
        /// </summary>
        public int Wariant
        {
            get { return handler.Wariant; }
            set { handler.Wariant = value; }
        }

        /// <summary>
        /// Cel złożenia JPK
        /// </summary>
        public int Cel
        {
            get { return handler.Cel; }
            set { handler.Cel = value; }
        }

        /// <summary>
        /// Kod JPK
        /// </summary>
        public string Kod
        {
            get { return handler.Kod; }
            set { handler.Kod = value; }
        }

        /// <summary>
        /// Kod systemowy JPK
        /// </summary>
        public string KodSystemowy
        {
            get { return handler.KodSystemowy; }
            set { handler.KodSystemowy = value; }
        }

        /// <summary>
        /// Wersja schemy
        /// </summary>
        public string WersjaSchemy
        {
            get { return handler.WersjaSchemy; }
            set { handler.WersjaSchemy = value; }
        }

        /// <summary>
        /// Kod urzędu skarbowego
        /// </summary>
        public string KodUrzedu
        {
            get { return handler.KodUrzedu; }
            set { handler.KodUrzedu = value; }
        }

        /// <summary>
        /// Domyslny kod waluty
        /// </summary>
        public string DomyslnyKodWaluty
        {
            get { return handler.DomyslnyKodWaluty; }
            set { handler.DomyslnyKodWaluty = value; }
        }

        /// <summary>
        /// Does nothing when the library has no reader type or Read method.
        /// </summary>
        public void Read()
        {
            handler.Read();
        }
    }
}
