/*
 * Reader row carrying a name and a subject acronym. ColumnValues puts Nazwa first and
 * PodmiotAkronim second, the reverse of the order in which they are declared.
 */
namespace Optima.Common.Logic.AiAssistant.Commands.PostRps {
    using Optima.Common.Logic.AiAssistant;
    using Optima.Common.Logic.DataReaders;

    class PodmiotNazwaRow : ReaderRow {
    #region ReaderFields

        private string _Nazwa;

        public string PodmiotAkronim { get; set; }
        public string Nazwa {
            get {
                return _Nazwa;
            }
            set {
                _Nazwa = value;
            }
        }

        #endregion

        protected override object[] ColumnValues => new object[] { Nazwa, PodmiotAkronim };
    }
}
