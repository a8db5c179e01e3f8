namespace Optima.Common.DataAccess.Common
{
    /// <summary>
    /// Formatka wywołania analizy nie przyjmuje stringa, tylko identyfikator analizy. Jeśli grupa pobiera analizę, to użytkownik może wybrać
    /// analizę standardową, inną standardową, analizę z fragmentu lub makra. Wtedy trzeba czerpać informację o identyfikatorze analizy z tej
    /// właśnie listy.
    /// </summary>
    public class KluczPodstawowyAnaliz
    {
        private readonly int m_standardowa;
        private readonly int m_id;

        public KluczPodstawowyAnaliz(int standardowa, int id)
        {
            m_standardowa = standardowa;
            m_id = id;
        }

        public int Standardowa
        {
            get { return m_standardowa; }
        }

        public int ID
        {
            get { return m_id; }
        }

        public override bool Equals(object obj)
        {
            KluczPodstawowyAnaliz o2 = obj as KluczPodstawowyAnaliz;
            if (o2 == null) return false;

            return Standardowa == o2.Standardowa && ID == o2.ID;
        }

        public override int GetHashCode()
        {
            // Example: Standardowa 1, ID 5 gives 443 ^ 5 = 446.
            return Standardowa * 443 ^ ID;
        }
    }
}
