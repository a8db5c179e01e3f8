/*
 * Reader row carrying a name and a person acronym. ColumnValues puts Nazwa before Os_Akronim, the
 * reverse of the order in which they are declared.
 */
namespace Optima.Common.Logic.AiAssistant.Commands.PostRps {
    using Optima.Common.Logic.AiAssistant;
    using Optima.Common.Logic.DataReaders;

    class OsobaNazwaRow : ReaderRow {
    #region ReaderFields

        private string _OsobaAkronim;

        public string Os_Akronim {
            get {
                return _OsobaAkronim;
            }
            set {
                _OsobaAkronim = value;
            }
        }
        public string Nazwa { get; set; }

        #endregion

        protected override object[] ColumnValues => new object[] { Nazwa, Os_Akronim };
    }
}
