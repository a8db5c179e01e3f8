/*
 * Builds input data for a declaration form from the DeklarationType held in the instance. GetData
 * returns a filled XTFormData model only when the held type is 17 and its version is nonzero.
 * Supported separately reports, as 1 or 0, whether the type and version pair appears in the
 * _documents table. SetDeklarationType replaces the held value, and both GetData and Supported
 * read whatever value is current when they are called.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    using System;
    using System.Collections.Generic;

    public class DataFactory
    {
        /// <summary>
        /// Current declaration type; it may be null, and GetData checks for that before reading
        /// Type or Version.
        /// </summary>
        DeklarationType _deklarationType;
        //Deklaracja - Dictionary (Typ, Wersja)
        private IDictionary<int, IList<int>> _documents = new Dictionary<int, IList<int>>()
        {
            { 17,
                new List<int>()
                {{31}, {32}
                }
            },
        };
        /// <summary>
        /// Holds the form kinds 0, 1 and 2; no member of this class reads it.
        /// </summary>
        IList<int> _typeOfForm = new List<int>()
        {
            {0},
            {1},
            {2}
        };
        #region Constructor
        /// <summary>
        /// Stores the given declaration type as is; a null argument is allowed here and makes
        /// GetData return null.
        /// </summary>
        public DataFactory(DeklarationType _deklarationType)
        {
            this._deklarationType = _deklarationType;
        }
        /// <summary>
        /// Replaces the held type so one factory can be reused; the next GetData or Supported call
        /// sees the new value.
        /// </summary>
        public void SetDeklarationType(DeklarationType _deklarationType)
        {
            this._deklarationType = _deklarationType;
        }
        public object GetData()
        {
            object result = null;
            // The version is only checked against zero, not against the _documents list, so type
            // 17 with version 5 still yields a model while Supported returns 0 for it.
            if ((_deklarationType != null) && _deklarationType.Type !=0 && _deklarationType.Version!=0 
                && _deklarationType.Type == 17)
            {
                result = GetDataXTFormData();
            }
            return result;
        }
        /// <summary>
        /// Creates a CIT-8 declaration whose header is filled from fixed literal values.
        /// Cel_zlozenia is set to 1, and Powiat, Gmina and Nr_lokalu are set to empty strings
        /// rather than null.
        /// </summary>
        private object GetDataXTFormData()
        {
            var model = new XTFormData();


            model.Deklaracja_CIT_8 = new Deklaracja_CIT_8();

            model.Deklaracja_CIT_8.Naglowek = new Naglowek();
            model.Deklaracja_CIT_8.Naglowek.NIP = "1234567890";
            model.Deklaracja_CIT_8.Naglowek.Kod_US = "1224";
            model.Deklaracja_CIT_8.Naglowek.Cel_zlozenia = 1;
            model.Deklaracja_CIT_8.Naglowek.Nazwa = "Super firma";
            model.Deklaracja_CIT_8.Naglowek.Kraj = "Polska";
            model.Deklaracja_CIT_8.Naglowek.Wojewodztwo = "małopolskie";
            model.Deklaracja_CIT_8.Naglowek.Powiat = "";
            model.Deklaracja_CIT_8.Naglowek.Gmina = "";
            model.Deklaracja_CIT_8.Naglowek.Ulica = "Testowa";
            model.Deklaracja_CIT_8.Naglowek.Nr_domu = "18";
            model.Deklaracja_CIT_8.Naglowek.Nr_lokalu = "";
            model.Deklaracja_CIT_8.Naglowek.Miejscowosc = "Kraków";
            model.Deklaracja_CIT_8.Naglowek.Kod_pocztowy = "33-456";

            return model;
        }
        #endregion
        /// <summary>
        /// Returns 1 when the held version is listed for the held type, otherwise 0. For example,
        /// type 17 with version 31 gives 1, type 17 with version 33 gives 0, and type 18 gives 0
        /// because it has no entry.
        /// </summary>
        public int Supported
        {
            get
            {
                var tem = 0;
                if (_documents.ContainsKey(_deklarationType.Type))
                {
                    // IndexOf returns -1 for a version not in the list, which is mapped to 0.
                    tem = _documents[_deklarationType.Type].IndexOf(_deklarationType.Version) != -1 ? 1 : 0;
                }
                return tem;
            }
        }
    }
}
