// The program's own COM library CDNWypb, written from its .NET callers: payrolls and the payments on them.
using System;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;

namespace CDNWypb
{
    public interface IListaPlac
    {
        int ID { get; }
        DateTime DataDok { get; set; }
        DefinicjaDokumentu DefinicjaDokumentu { get; set; }
        OkresListy Okres { get; }

        /// <summary>The month of the declaration the payroll is reported in.</summary>
        MiesiacListy MiesiacDeklaracji { get; }

        /// <summary>How many months back the payroll's calculation reaches.</summary>
        int MiesiecyWstecz { get; }
    }

    /// <summary>A payroll (CDN.ListyPlac).</summary>
    public class ListaPlac : ObiektBazy, IListaPlac
    {
        public DateTime DataDok { get => Pole<DateTime>("LPL_DataDok"); set => Pole("LPL_DataDok", value); }

        public DefinicjaDokumentu DefinicjaDokumentu
        {
            get { return (DefinicjaDokumentu)Obiekt("CDN.DefinicjeDokumentow", "DDf_DDfID = " + Pole<int>("LPL_DDfID")); }
            set { Pole("LPL_DDfID", value?.ID ?? 0); }
        }

        public OkresListy Okres => new OkresListy(this);
        public MiesiacListy MiesiacDeklaracji => new MiesiacListy(this);
        public int MiesiecyWstecz => Pole<int>("LPL_MiesiecyWstecz");
    }

    /// <summary>The period a payroll covers.</summary>
    public class OkresListy
    {
        private readonly ListaPlac _lista;

        internal OkresListy(ListaPlac lista)
        {
            _lista = lista;
        }

        public DateTime Od { get => _lista.Pole<DateTime>("LPL_DataOd"); set => _lista.Pole("LPL_DataOd", value); }
        public DateTime Do { get => _lista.Pole<DateTime>("LPL_DataDo"); set => _lista.Pole("LPL_DataDo", value); }
    }

    /// <summary>The year and month a payroll is declared in.</summary>
    public class MiesiacListy
    {
        private readonly ListaPlac _lista;

        internal MiesiacListy(ListaPlac lista)
        {
            _lista = lista;
        }

        public short Rok { get => _lista.Pole<short>("LPL_Rok"); set => _lista.Pole("LPL_Rok", value); }
        public short Miesiac { get => _lista.Pole<short>("LPL_Miesiac"); set => _lista.Pole("LPL_Miesiac", value); }
    }

    [ProgId("CDNWyplaty.ListyPlac")]
    public class ListyPlacKolekcja : KolekcjaBazy
    {
        public ListyPlacKolekcja() : base("CDN.ListyPlac", "LPL_LplId")
        {
        }

        protected override ObiektBazy NowyObiekt() => new ListaPlac();
    }

    /// <summary>A payment of a payroll to an employee.</summary>
    public interface IWyplata
    {
        int ID { get; }
    }

    /// <summary>Checks an employee's data before a payroll is calculated (implemented by the program).</summary>
    public interface IDataChecking
    {
        int FiltrWyplatRok { get; }
        int FiltrWyplatId { get; }
        int FiltrWyplatIdUrl { get; }
        bool SplataHarmonogramu { get; }
        bool Algorytm11_12 { get; }
        void CheckData(int _iPracownikID);
    }
}
