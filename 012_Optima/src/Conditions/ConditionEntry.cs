/*
 * Plain mutable holder for an integer Id and three strings, Symbol, Nazwa and Warunek, each read
 * and written through a property with no checks.
 */
namespace Conditions
{
    /// <summary>
    /// Has no access modifier, so it is internal to its assembly.
    /// </summary>
    class ConditionEntry
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string symbol;

        public string Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }

        private string nazwa;

        public string Nazwa
        {
            get { return nazwa; }
            set { nazwa = value; }
        }

        private string warunek;

        public string Warunek
        {
            get { return warunek; }
            set { warunek = value; }
        }
    }
}
