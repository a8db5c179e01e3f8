using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using AssemblyLoading;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.JPK;

namespace Optima.Common.Logic.JPK
{
    /// <summary>
    /// Registered for COM under this fixed GUID and ProgId; changing either breaks existing COM
    /// clients.
    /// </summary>
    [Guid("6ABAAFB0-8B89-4935-8866-B71BE5C41615")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IJpk))]
    [ProgId("CDNNET.JPK")]
    [ComVisible(true)]
    public class JpkClass : IJpk
    {
        /// <summary>
        /// Every member delegates to this handler, which is created with the current context's data
        /// access when the object is constructed.
        /// </summary>
        private JpkExportAssemblyHandler _Impl;
        #region Constructor

        public JpkClass()
        {
            _Impl = new JpkExportAssemblyHandler(OptimaContext.Instance.Data);
        }

        #endregion
        #region Public Members

        #region IJpk Members

        /// <summary>
        /// Porpiekty konfiguracji certyfikatu JPK.
        /// </summary>
        public IJpkConfig Config
        {
            get
            {
                return _Impl.Config;
            }
            set
            {
                _Impl.Config = value;
            }
        }

        /// <summary>
        /// Obiekt z którego generowany jest JPK.
        /// </summary>
        public object BussinesObject
        {
            get
            {
                return _Impl.BussinesObject;
            }
            set
            {
                _Impl.BussinesObject = value;
            }
        }

        /// <summary>
        /// Generuje JPK.
        /// </summary>
        public void Generuj()
        {
            _Impl.Generuj();
        }

        /// <summary>
        /// Generates JPK with communication through SQL connections.
        /// </summary>
        public void GenerujV7(object login, DateTime date, Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory, object optimaPreocessLog)
        {
            _Impl.GenerujV7(login, date, companyConnectionFactory, configConnectionFactory, optimaPreocessLog);
        }

        /// <summary>
        /// Generuje JPK with context instead of @SQLTempID.
        /// </summary>
        public void GenerujJpkV7(object login, DateTime date, int submissionMode, int submissionPurpose, int jpkId, int dknId, bool civ, 
            Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory, 
            object optimaProcessLog, object rdpFile)
        {
            _Impl.GenerujJpkV7(login, date, submissionMode, submissionPurpose, jpkId, dknId, civ, companyConnectionFactory, configConnectionFactory, optimaProcessLog, rdpFile);
        }

        public string GetSchema(int documentJpkType)
        {
            return _Impl.GetSchema(documentJpkType);
        }

        /// <summary>
        /// Dodaje wygenerowany plik
        /// </summary>
        /// <param name="xmlFileName"></param>
        public int DodajPlik(string xmlFileName, int rodzajWysylki = 1)
        {
            // Returns whatever the handler returns for the added file.
            return _Impl.DodajPlik(xmlFileName, rodzajWysylki);
        }

        /// <summary>
        /// zamienia wybrane pliki na wspólny plik
        /// </summary>
        /// <param name="noweId">ID nowego JPK'a</param>
        /// <param name="ids">Lista starych identyfikatorów</param>
        public void AktualizujScalonePliki(int noweId, List<int> ids)
        {
            _Impl.AktualizujScalonePliki(noweId, ids);
        }
        /// <summary>
        /// Usuwa plik z listy
        /// </summary>
        /// <param name="xmlFileID"></param>
        public void UsunPlik(object xmlFileID)
        {
            _Impl.UsunPlik(xmlFileID);
        }

        /// <summary>
        /// Sprawdza czy można usunac plik.
        /// Jeżeli nie można, zostanie rzucony wyjątek JpkException.
        /// </summary>
        /// <param name="xmlFileID"></param>
        public void CzyMoznaUsunacPlikThrowEx(object xmlFileID)
        {
            _Impl.CzyMoznaUsunacPlikThrowEx(xmlFileID);
        }

        /// <summary>
        /// Wysylka wybranych plików
        /// </summary>
        /// <param name="selectedItems"></param>
        /// <param name="typWysylki">0 - Wyślij do KSeF, 1 - Pobiecz informację o przetwarzaniu, 3 - Pobierz clfy klucz i numer referencyjny i potwierdzenie pobrania UPO</param>
        /// <param name="validateXML"> Determines if XML file wil be checked with SchemaValidator</param>
        /// <param name="throwException">When true exceptions are throwing, when false - special exceptions are filtering so error masages are not displyed</param>
        public bool WyslijPliki(object[] selectedItems, int typWysylki, bool validateXML, bool throwException, string thumbprint)
        {
            // The thumbprint selects the signing certificate for the send.
            return _Impl.WyslijPliki(selectedItems, typWysylki, validateXML, throwException, thumbprint);
        }

        public bool WyslijPlikCUK(byte[] selectedItems, int typWysylki, int id, int opeId)
        {
            return _Impl.WyslijPlikCUK(selectedItems, typWysylki, id, opeId);
        }

        /// <summary>
        /// Odbiera UPO z MF
        /// </summary>
        /// <param name="selectedItems"></param>
        public void OdbierzUPO(object[] selectedItems, string jpkPath)
        {
            _Impl.OdbierzUPO(selectedItems, jpkPath);
        }

        public void OdbierzUPOCUK(int dekId, string jpkPath, int opeId)
        {
            _Impl.OdbierzUPOCUK(dekId, jpkPath, opeId);
        }

        /// <summary>
        /// Usuwa z config wybrany certyfikat
        /// </summary>
        public void UsunCertyfikat()
        {
            _Impl.UsunCertyfikat();
        }

        /// <summary>
        /// Tworzy plik niezbędny do: podpisania niekwalifikowanym podpisem elektronicznym albo
        /// potwierdzenia JPK przez platformę ePUAP .
        /// Zwraca ostateczną nazwę JPK'a (maksymalnie 100 znaków)
        /// Jeżeli nazywa jest zbyt długa (> 100 znaków) zwraca wyjątek.
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <returns></returns>
        public string PrzygotujPlikDoEPuap(object selectedItem)
        {
            return _Impl.PrzygotujPlikDoEPuap(selectedItem);
        }

        public void PrzygotujPodpisDoNiekwalifikowanego(string nip, string pesel, string imie, string nazwisko, DateTime dataUr, decimal kwota)
        {
            _Impl.PrzygotujPodpisDoNiekwalifikowanego(nip, pesel, imie, nazwisko, dataUr, kwota);
        }

        /// <summary>
        /// Dyodaje podpisany plik (podpis elektronicznej niekwalifikowany) do wybranego JPK'a.
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <param name="xmlFileName"></param>
        public void DodajPodpisanyPlik(object selectedItem, string xmlFileName)
        {
            _Impl.DodajPodpisanyPlik(selectedItem, xmlFileName);
        }

        public int JpkVatFileVersion(string fileName)
        {
            return _Impl.JpkVatFileVersion(fileName);
        }

        #endregion
        #endregion

        #region public static

        /// <summary>
        /// Returns 0 when no JPK file is linked to the document; with several links the query
        /// yields the first row.
        /// </summary>
        public static int GetJpkIdFromDkNId(int dknId)
        {
            var query =
                "if exists(select JPK_JPKID from cdn.PlikiJPK where JPK_DkNID = @DkNId) " +
                "select JPK_JPKID from cdn.PlikiJPK where JPK_DkNID = @DkNId; " +
                "else select 0;";

            return OptimaContext.Instance.Data.SqlUtils.GetSqlInt(query, false, new System.Data.SqlClient.SqlParameter("@DkNId", dknId));
        }

        public static int GetDeNIdFromJpkId(int jpkId)
        {
            // Rows with a NULL or zero document id count as missing, so the result is 0 rather
            // than NULL.
            var query =
               "if exists(select JPK_DkNID from cdn.PlikiJPK where JPK_JPKID = @JpkId and IsNull(JPK_DkNID,0) <> 0) " +
               "select JPK_DkNID from cdn.PlikiJPK where JPK_JPKID = @JpkId and IsNull(JPK_DkNID,0) <> 0; " +
               "else select 0;";

            return OptimaContext.Instance.Data.SqlUtils.GetSqlInt(query, false, new System.Data.SqlClient.SqlParameter("@JpkId", jpkId));
        }
        #endregion

    }
}
