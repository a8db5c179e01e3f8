/*
 * Lookup over the rows of an arbitrary SQL query, shown in a generic list view. Init runs the
 * query against the main or the configuration database and picks which column holds the integer ID
 * and which holds the text code. The action methods then match codes case-insensitively and IDs
 * exactly against that cached table. The first selection or code entry also fixes the row the view
 * opens on, and that choice is kept for later calls.
 */
using Optima.Common.Logic.DynamicParametersLanguage;
using System;
using System.Data;

namespace Optima.Common.View.DynamicParametersLanguage.CallLookups
{
    [Serializable]
    public class CallLookupGeneric : BaseCallLookup
    {
        private string m_SQLQuery = string.Empty;

        private string m_Title = string.Empty;

        private bool m_ConfigDB = false;

        private bool m_DoNotDisplayIDCol = false;

        private DataTable m_DataTable;

        private int m_CodeCol = -1;

        private int m_IDCol = -1;

        private int m_StartID = -1;

        private bool m_Start = true;

        /// <summary>
        /// Any non-zero number in the second or third parameter switches the query to the
        /// configuration database or hides the ID column; a null string parses as zero.
        /// </summary>
        public CallLookupGeneric(string param1, string param2, string param3)
        {
            m_Title = param1;
            m_ConfigDB = Convert.ToInt32(param2) != 0;
            m_DoNotDisplayIDCol = Convert.ToInt32(param3) != 0;
        }

        public override void Init(params string[] paramList)
        {
            m_SQLQuery = paramList[0];
            Optima.Common.DataAccess.Querying.SqlUtils sqlUtils = Logic.OptimaContext.Instance.Data.SqlUtils;
            // The table is loaded once and kept, so every later match works on this snapshot.
            m_DataTable = sqlUtils.GetSqlDataTable(m_SQLQuery, m_ConfigDB);
            // Ustalamy ktor kolumn traktujemy jako ID (int), a ktora jako Code (string)
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn _column = m_DataTable.Columns[i];
                if (System.Type.GetTypeCode(_column.DataType) == TypeCode.Int32)
                {
                    if (m_IDCol == -1)
                        m_IDCol = i;
                    if (m_CodeCol != -1)
                        break;
                }
                if (System.Type.GetTypeCode(_column.DataType) == TypeCode.String)
                {
                    if (m_CodeCol == -1)
                        // Jeli wszystkie kolumny s typu int to typ string bdzie w ostatniej kolumnie (w innym przypadku
                        // bdzie zawsze to pierwsza kolumna).
                        m_CodeCol = i;
                    // Jeli wszystkie kolumny s typu string to typ int bdzie w ostatniej kolumnie (w innym przypadku
                    // bdzie zawsze to pierwsza kolumna).
                    if (m_IDCol != -1)
                        break;
                }
            }
            // With no int column, column 0 becomes the ID and column 1, if present, the code, so
            // two text columns give ID 0 and code 1. With an int column but no text column, the
            // same column serves as both.
            if (m_IDCol == -1)
            {
                m_IDCol = 0;
                if (m_DataTable.Columns.Count > 1)
                    m_CodeCol = 1;
            }
            else if (m_CodeCol == -1)
                m_CodeCol = m_IDCol;
        }

        /// <summary>
        /// A code match is tried before an ID match. A code match keeps the caller's text as Code,
        /// while an ID match takes Code from the row. It returns false when neither finds a row and
        /// leaves Code and ID untouched.
        /// </summary>
        public override bool ActionInit(string code, int id)
        {
            // Wyszukujemy zaznaczon w Kod.
            if (code.Length > 0)
            {
                for (int i = 0; i < m_DataTable.Rows.Count; i++)
                {
                    DataRow _row = m_DataTable.Rows[i];
                    if (Convert.ToString(_row[m_CodeCol]).ToUpper() == code.ToUpper())
                    {
                        // Znalelimy odpowiedni rekord, pobieramy jego ID
                        this.Code = code;
                        this.ID = Convert.ToInt32(_row[m_IDCol]);
                        return true;
                    }
                }
            }
            // Jeli nie to wyszukujemy po ID
            if (id != 0)
            {
                for (int i = 0; i < m_DataTable.Rows.Count; i++)
                {
                    DataRow _row = m_DataTable.Rows[i];
                    if (Convert.ToInt32(_row[m_IDCol]) == id)
                    {
                        this.Code = Convert.ToString(_row[m_CodeCol]);
                        this.ID = id;
                        return true;
                    }
                }
            }
            return false;
        }

        public override bool ActionSelectItem(string code, int id)
        {
            // Jeli jest to pierwsze uruchomienie to nale
            if (m_Start && code.Length > 0)
            {
                // The start row is chosen only once: by code if it matches, otherwise by ID,
                // otherwise 1. For example, code "abc" matching a row with ID 7 makes the view
                // open on 7 now and on every later call.
                for (int i = 0; i < m_DataTable.Rows.Count; i++)
                {
                    DataRow _row = m_DataTable.Rows[i];
                    if (Convert.ToString(_row[m_CodeCol]).ToUpper() == code.ToUpper())
                    {
                        m_StartID = Convert.ToInt32(_row[m_IDCol]);
                        m_Start = false;
                        break;
                    }
                }
            }
            // Jeli jest to pierwsze uruchomienie to nale
            if (m_Start && id != 0)
            {
                for (int i = 0; i < m_DataTable.Rows.Count; i++)
                    if (Convert.ToInt32(m_DataTable.Rows[i][m_IDCol]) == id)
                    {
                        m_StartID = id;
                        m_Start = false;
                        break;
                    }
            }

            if (m_Start)
            {
                m_StartID = 1;
                m_Start = false;
            }
            int recordID = 0;
            var _view = this.View as ICallLookupGenericView;
            // Ustawiamy view
            _view.Init(m_DataTable, m_IDCol, m_Title, m_DoNotDisplayIDCol, m_StartID);
            // The base call switches the view to single-choice lookup mode and runs it; a failed
            // or cancelled lookup returns false before any row is read.
            if (!base.ActionSelectItem(code, id))
                return false;
            // Code and ID are copied from the row whose ID equals the chosen key. If no row has
            // that ID, they keep their old values and true is still returned.
            recordID = Convert.ToInt32(_view.SelectedItemKey);
            // Ustalamy wybrane Code i ID
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                DataRow _row = m_DataTable.Rows[i];
                if (Convert.ToInt32(_row[m_IDCol]) == recordID)
                {
                    this.Code = Convert.ToString(_row[m_CodeCol]);
                    this.ID = recordID;
                    break;
                }
            }
            return true;
        }
        public override ViewId ViewId => ViewId.CallLookupGenericView;

        /// <summary>
        /// Operacje wykonywane gdy wybrano kod.
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public override bool ActionAcceptCode(string code)
        {
            // An exact case-insensitive code match is accepted directly, without opening the list.
            if (code.Length > 0)
            {
                for (int i = 0; i < m_DataTable.Rows.Count; i++)
                {
                    DataRow _row = m_DataTable.Rows[i];
                    if (Convert.ToString(_row[m_CodeCol]).ToUpper() == code.ToUpper())
                    {
                        this.Code = code;
                        this.ID = Convert.ToInt32(_row[m_IDCol]);
                        return true;
                    }
                    // Jeli zaznaczamy pierwszy raz to nale
                    if (m_Start && Convert.ToString(_row[m_CodeCol]).ToUpper().CompareTo(code.ToUpper()) > 0)
                    {
                        // On the first run, the first row in table order whose code sorts after
                        // the typed text becomes the start row. For example, rows A(1) and C(3)
                        // with typed B give start ID 3.
                        m_StartID = Convert.ToInt32(_row[m_IDCol]);
                        m_Start = false;
                    }
                }
            }
            // With no exact match the list opens; a start row found above is kept because m_Start
            // is already false.
            return ActionSelectItem(code, 0);
        }

        protected override bool CanPerformLookup()
        {
            return true;
        }
    }
}
