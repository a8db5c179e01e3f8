using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.Filters
{
    /// <summary>
    /// Filtr rekordów listy (IFilter), tworzony przez FilterManager.CreateFilter i zapisywany przez
    /// repozytoria filtrów (baza, rejestr). Original* to stan ostatnio odczytany lub zapisany
    /// (Refresh); zmiana właściwości poza BeginUpdate/EndUpdate oznacza filtr jako zmodyfikowany.
    /// Written from IFilter and the repositories/mappers that use it.
    /// </summary>
    [Serializable]
    public class Filter : IFilter
    {
        private string name = string.Empty;
        private FilterType type;
        private int ownerId;
        private string ownerName = string.Empty;
        private bool isStandard;
        private string sqlExpression = string.Empty;
        private string sqlExpressionAdvanced;
        private string expression = string.Empty;
        private string symbolicExpression = string.Empty;
        private bool isProtected;
        private int lp;
        private int updateLevel;

        public Filter()
        {
            Operators = new Dictionary<int, string>();
        }

        /// <summary>Operatorzy (ID - kod), do nazwy filtra uwzględniającej właściciela.</summary>
        public IDictionary<int, string> Operators { get; set; }

        public int GeneratedId { get; set; }

        public string Name
        {
            get { return name; }
            set { name = value; Changed(); }
        }

        /// <summary>Nazwa z kodem właściciela, gdy filtr należy do operatora, np. "Moje (ADMIN)".</summary>
        public string LongName
        {
            get
            {
                string kod;
                if ((type == FilterType.User || type == FilterType.Operator) && Operators != null && Operators.TryGetValue(ownerId, out kod) && !string.IsNullOrEmpty(kod))
                    return name + " (" + kod + ")";
                return name;
            }
        }

        public FilterType Type
        {
            get { return type; }
            set { type = value; Changed(); }
        }

        public string TypeName
        {
            get { return type.ToString(); }
        }

        public int OwnerId
        {
            get { return ownerId; }
            set { ownerId = value; Changed(); }
        }

        public string OwnerName
        {
            get { return ownerName; }
            set { ownerName = value; Changed(); }
        }

        public bool IsStandard
        {
            get { return isStandard; }
            set { isStandard = value; Changed(); }
        }

        public string SQLExpression
        {
            get { return sqlExpression; }
            set { sqlExpression = value; Changed(); }
        }

        public string SQLExpressionAdvanced
        {
            get { return sqlExpressionAdvanced; }
            set { sqlExpressionAdvanced = value; Changed(); }
        }

        /// <summary>Wyrażenie symboliczne (tekst filtra tak, jak go zapisano).</summary>
        public string SymbolicExpression
        {
            get { return symbolicExpression; }
            set { symbolicExpression = value; Changed(); }
        }

        public string Expression
        {
            get { return expression; }
            set { expression = value; Changed(); }
        }

        public bool IsProtected
        {
            get { return isProtected; }
            set { isProtected = value; Changed(); }
        }

        /// <summary>True, gdy filtr ma wyrażenie zaawansowane (SQLExpressionAdvanced nie jest null).</summary>
        public bool IsAdvanced
        {
            get { return sqlExpressionAdvanced != null; }
            set
            {
                if (!value)
                    SQLExpressionAdvanced = null;
                else if (sqlExpressionAdvanced == null)
                    SQLExpressionAdvanced = string.Empty;
            }
        }

        public int Lp
        {
            get { return lp; }
            set { lp = value; Changed(); }
        }

        public FilterType OriginalType { get; set; }

        public int OriginalOwnerId { get; set; }

        public int OriginalLp { get; set; }

        public bool IsModified { get; set; }

        /// <summary>Zmiany między BeginUpdate a EndUpdate (np. odczyt z bazy) nie oznaczają modyfikacji.</summary>
        public void BeginUpdate()
        {
            updateLevel++;
        }

        public void EndUpdate()
        {
            if (updateLevel > 0)
                updateLevel--;
        }

        /// <summary>Bieżący stan staje się stanem zapisanym (Original*), filtr nie jest zmodyfikowany.</summary>
        public void Refresh()
        {
            OriginalType = type;
            OriginalOwnerId = ownerId;
            OriginalLp = lp;
            IsModified = false;
        }

        /// <summary>Kopia do zapisania jako nowy filtr: bez stanu zapisanego, oznaczona jako zmodyfikowana.</summary>
        public IFilter Copy()
        {
            Filter kopia = (Filter)Clone();
            kopia.OriginalType = FilterType.None;
            kopia.OriginalOwnerId = 0;
            kopia.OriginalLp = 0;
            kopia.IsModified = true;
            return kopia;
        }

        public bool NameAndTypeEquals(IFilter filter)
        {
            return filter != null && filter.Type == type && string.Equals(filter.Name, name, StringComparison.CurrentCultureIgnoreCase);
        }

        public IFilter Clone()
        {
            Filter kopia = (Filter)MemberwiseClone();
            kopia.Operators = Operators == null ? null : new Dictionary<int, string>(Operators);
            return kopia;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        private void Changed()
        {
            if (updateLevel == 0)
                IsModified = true;
        }

        public override string ToString()
        {
            return LongName;
        }
    }
}
