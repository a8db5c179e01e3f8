-- The configuration database objects the login path reads (012 LoginService, 013 LoginPresenter with 011's
-- operator and company lists, com/CDNBase), in their plainest PostgreSQL form: operators, companies, the
-- companies barred to an operator, the operators' modules per company, configuration values.
-- Apply to the database named by Login\KonfigConnectStr (NETPGSQL:<db>,<server>,NT=0|1), e.g.
--   psql -h 127.0.0.1 -U postgres -d <db> -f 011_OptimaCommonDataAccess/src/SqlClient/PgSql/KonfigSchema.sql
CREATE SCHEMA IF NOT EXISTS CDN;

CREATE TABLE IF NOT EXISTS CDN.Bazy (
  Baz_BazID SERIAL PRIMARY KEY,
  Baz_Nazwa VARCHAR(40) NOT NULL UNIQUE,
  Baz_NazwaBazy VARCHAR(128) NOT NULL DEFAULT '',
  Baz_NazwaSerwera VARCHAR(128) NOT NULL DEFAULT '',
  Baz_GUID VARCHAR(1024) NOT NULL DEFAULT '',
  Baz_Opis VARCHAR(255) NOT NULL DEFAULT '',
  Baz_Nieaktywna SMALLINT NOT NULL DEFAULT 0,
  Baz_Dostep VARCHAR(1024) NOT NULL DEFAULT '',
  Baz_DostepnaWPM SMALLINT NOT NULL DEFAULT 0,
  Baz_DostepnaWBIP SMALLINT NOT NULL DEFAULT 0,
  Baz_DostepnaWPPK SMALLINT NOT NULL DEFAULT 0,
  Baz_RozmiarBazy INTEGER NOT NULL DEFAULT 0,
  Baz_RozmiarDanychBin INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS CDN.Operatorzy (
  Ope_OpeID SERIAL PRIMARY KEY,
  Ope_Kod VARCHAR(8) NOT NULL UNIQUE,
  Ope_Nazwisko VARCHAR(50) NOT NULL DEFAULT '',
  Ope_Opis VARCHAR(255) NOT NULL DEFAULT '',
  Ope_DataZmianyHasla TIMESTAMP NULL,
  Ope_Haslo VARCHAR(255) NOT NULL DEFAULT '',
  Ope_HasloChk VARCHAR(255) NOT NULL DEFAULT '',
  Ope_Nieaktywny SMALLINT NOT NULL DEFAULT 0,
  Ope_Startowa INTEGER NULL REFERENCES CDN.Bazy (Baz_BazID),
  Ope_TylkoStartowa SMALLINT NOT NULL DEFAULT 0,
  Ope_Administrator SMALLINT NOT NULL DEFAULT 0,
  Ope_UproszczoneFakturowanie SMALLINT NOT NULL DEFAULT 0,
  Ope_PelneMenu SMALLINT NOT NULL DEFAULT 0,
  Ope_BlokadaTylkoWynagrodzen SMALLINT NOT NULL DEFAULT 0,
  Ope_BlokadaPlac SMALLINT NOT NULL DEFAULT 0,
  Ope_RejestrujOperacjeOperatora SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulKP SMALLINT NOT NULL DEFAULT 0, Ope_ModulKH SMALLINT NOT NULL DEFAULT 0, Ope_ModulST SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulFA SMALLINT NOT NULL DEFAULT 0, Ope_ModulMAG SMALLINT NOT NULL DEFAULT 0, Ope_ModulPK SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulPKXL SMALLINT NOT NULL DEFAULT 0, Ope_ModulANL SMALLINT NOT NULL DEFAULT 0, Ope_ModulCRM SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulKHP SMALLINT NOT NULL DEFAULT 0, Ope_ModulDET SMALLINT NOT NULL DEFAULT 0, Ope_ModulBIU SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulSRW SMALLINT NOT NULL DEFAULT 0, Ope_ModulOBD SMALLINT NOT NULL DEFAULT 0, Ope_ModulKB SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulKBP SMALLINT NOT NULL DEFAULT 0, Ope_ModulHAP SMALLINT NOT NULL DEFAULT 0, Ope_ModulCRMP SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulPodstawowy SMALLINT NOT NULL DEFAULT 0, Ope_ModulFinanseBasic SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulFinansePro SMALLINT NOT NULL DEFAULT 0, Ope_ModulLogistykaBasic SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulLogistykaPro SMALLINT NOT NULL DEFAULT 0, Ope_ModulRetailBasic SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulRetailPro SMALLINT NOT NULL DEFAULT 0, Ope_ModulHRBasic SMALLINT NOT NULL DEFAULT 0, Ope_ModulHRPro SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulPodstawowyFA SMALLINT NOT NULL DEFAULT 0, Ope_ModulPodstawowyKP SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulPodstawowyPK SMALLINT NOT NULL DEFAULT 0, Ope_ModulFinanseBasicFA SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulFinanseBasicKP SMALLINT NOT NULL DEFAULT 0, Ope_ModulFinanseProKHP SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulFinanseProST SMALLINT NOT NULL DEFAULT 0, Ope_ModulLogistykaProHAP SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulLogistykaProSRW SMALLINT NOT NULL DEFAULT 0, Ope_ModulRetailProHAP SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulRetailProSRW SMALLINT NOT NULL DEFAULT 0, Ope_ModulHRProPKP SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulDodatkowyFA SMALLINT NOT NULL DEFAULT 0, Ope_ModulDodatkowyOBD SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulDodatkowyCRM SMALLINT NOT NULL DEFAULT 0, Ope_ModulDodatkowyKH SMALLINT NOT NULL DEFAULT 0,
  Ope_ModulDodatkowyOW SMALLINT NOT NULL DEFAULT 0, Ope_ModulDodatkowyST SMALLINT NOT NULL DEFAULT 0,
  Ope_Apfino_PrawoDoSprawdzaniaKntWRejDluzn SMALLINT NOT NULL DEFAULT 0,
  Ope_UzywaAnalizBI SMALLINT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS CDN.BazZakazy (
  BZa_OpeID INTEGER NOT NULL REFERENCES CDN.Operatorzy (Ope_OpeID),
  BZa_BazID INTEGER NOT NULL REFERENCES CDN.Bazy (Baz_BazID),
  PRIMARY KEY (BZa_OpeID, BZa_BazID)
);

CREATE TABLE IF NOT EXISTS CDN.ProZakazy (
  PZa_OpeID INTEGER NOT NULL REFERENCES CDN.Operatorzy (Ope_OpeID),
  PZa_ProcID INTEGER NOT NULL,
  PZa_MaskaFormy INTEGER NOT NULL,
  PRIMARY KEY (PZa_OpeID, PZa_ProcID)
);

CREATE TABLE IF NOT EXISTS CDN.BazModulyOperatora (
  BMO_OpeID INTEGER NOT NULL REFERENCES CDN.Operatorzy (Ope_OpeID),
  BMO_BazID INTEGER NOT NULL REFERENCES CDN.Bazy (Baz_BazID),
  BMO_UstawieniaOgolne SMALLINT NOT NULL DEFAULT 1,
  BMO_ModulKP SMALLINT NOT NULL DEFAULT 0, BMO_ModulKH SMALLINT NOT NULL DEFAULT 0, BMO_ModulST SMALLINT NOT NULL DEFAULT 0,
  BMO_ModulFA SMALLINT NOT NULL DEFAULT 0, BMO_ModulHA SMALLINT NOT NULL DEFAULT 0, BMO_ModulPK SMALLINT NOT NULL DEFAULT 0,
  BMO_ModulPKP SMALLINT NOT NULL DEFAULT 0, BMO_ModulANL SMALLINT NOT NULL DEFAULT 0, BMO_ModulANLP SMALLINT NOT NULL DEFAULT 0,
  BMO_ModulCRM SMALLINT NOT NULL DEFAULT 0, BMO_ModulCRMP SMALLINT NOT NULL DEFAULT 0, BMO_ModulKHP SMALLINT NOT NULL DEFAULT 0,
  BMO_ModulSRW SMALLINT NOT NULL DEFAULT 0, BMO_ModulOBD SMALLINT NOT NULL DEFAULT 0, BMO_ModulKB SMALLINT NOT NULL DEFAULT 0,
  BMO_ModulKBP SMALLINT NOT NULL DEFAULT 0, BMO_ModulHAP SMALLINT NOT NULL DEFAULT 0,
  PRIMARY KEY (BMO_OpeID, BMO_BazID)
);

-- The lists' stored filters (012 DatabaseFilterRepository, FilterHelper): shared and the operators' own, per procedure
-- and list.
CREATE TABLE IF NOT EXISTS CDN.Filtry (
  FIL_ProcID INTEGER NOT NULL,
  FIL_ListaID INTEGER NOT NULL,
  FIL_Lp INTEGER NOT NULL,
  FIL_StaTyp SMALLINT NOT NULL DEFAULT 0,
  FIL_StaFirma INTEGER NOT NULL DEFAULT 0,
  FIL_StaNumer INTEGER NOT NULL DEFAULT 0,
  FIL_Nazwa VARCHAR(255) NOT NULL DEFAULT '',
  FIL_FiltrSym TEXT NOT NULL DEFAULT '',
  FIL_FiltrSQL TEXT NOT NULL DEFAULT '',
  FIL_Domyslny SMALLINT NOT NULL DEFAULT 0
);

-- The operators' most-used values per company (013 MruManager, which every form reads as it opens).
CREATE TABLE IF NOT EXISTS CDN.Statystyki (
  Stt_OpeId INTEGER NOT NULL,
  Stt_FirmGuid VARCHAR(1024) NOT NULL,
  Stt_Kontekst INTEGER NOT NULL,
  Stt_Data TIMESTAMP NOT NULL,
  Stt_Wartosc VARCHAR(1024) NULL,
  Stt_Statystyka INTEGER NOT NULL
);

CREATE TABLE IF NOT EXISTS CDN.Konfig (
  Kon_Numer INTEGER NOT NULL,
  Kon_Lp INTEGER NOT NULL,
  Kon_Wartosc VARCHAR(1024) NOT NULL DEFAULT '',
  PRIMARY KEY (Kon_Numer, Kon_Lp)
);

-- The operator the login falls back to (GetDefaultLoginProperties), without a password.
INSERT INTO CDN.Operatorzy (Ope_Kod, Ope_Nazwisko, Ope_Administrator)
SELECT 'ADMIN', 'Administrator', 1 WHERE NOT EXISTS (SELECT 1 FROM CDN.Operatorzy WHERE Ope_Kod = 'ADMIN');

-- The operations register (read by 011's RejestrOperacji list providers) and the procedure the code writes it through
-- (SqlUtils.RejestrOperacjiDodaj, after an SQL query of the query tool and elsewhere); Npgsql calls a procedure with named
-- arguments, the names of the code's parameters. No session carries the operator here (SqlUtils.SetContextInfo runs on
-- MS SQL only): the row names none.
CREATE TABLE IF NOT EXISTS CDN.RejestrOperacji (
  ROP_ROPID SERIAL PRIMARY KEY,
  ROP_ObiektTyp INTEGER NOT NULL,
  ROP_ObiektSubTyp INTEGER NOT NULL DEFAULT 0,
  ROP_ObiektID INTEGER NOT NULL,
  ROP_ObiektNazwa VARCHAR(1024) NOT NULL DEFAULT '',
  ROP_Data TIMESTAMP NOT NULL DEFAULT LOCALTIMESTAMP,
  ROP_Operator VARCHAR(50) NOT NULL DEFAULT '',
  ROP_OperacjaTyp INTEGER NOT NULL,
  ROP_Opis VARCHAR(1024) NOT NULL DEFAULT ''
);

CREATE OR REPLACE FUNCTION CDN.RejestrOperacjiDodaj("ObiektTyp" INTEGER, "ObiektSubTyp" INTEGER, "ObiektID" INTEGER,
  "ObiektNazwa" VARCHAR, "OperacjaTyp" INTEGER, "Opis" VARCHAR) RETURNS VOID AS $$
  INSERT INTO CDN.RejestrOperacji (ROP_ObiektTyp, ROP_ObiektSubTyp, ROP_ObiektID, ROP_ObiektNazwa, ROP_OperacjaTyp, ROP_Opis)
  VALUES ($1, $2, $3, $4, $5, $6);
$$ LANGUAGE SQL;

-- The names of the register's operation and object types per UI language (LCID), which its lists join.
CREATE TABLE IF NOT EXISTS CDN.RejestrOperacjiTypyOperacji (
  ROPTOp_Typ INTEGER NOT NULL,
  ROPTOp_Jezyk INTEGER NOT NULL,
  ROPTOp_Nazwa VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (ROPTOp_Typ, ROPTOp_Jezyk)
);

CREATE TABLE IF NOT EXISTS CDN.RejestrOperacjiTypyObiektow (
  ROPTOb_Typ INTEGER NOT NULL,
  ROPTOb_SubTyp INTEGER NOT NULL DEFAULT 0,
  ROPTOb_Jezyk INTEGER NOT NULL,
  ROPTOb_Nazwa VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (ROPTOb_Typ, ROPTOb_SubTyp, ROPTOb_Jezyk)
);

-- The program's mail and SMS objects (com/FenleTroSrv: CDN.Wiadomosci, CDN.OptimaSmsy), in the configuration database
-- where 011's message and SMS lists and 012's mail code read them: mail accounts with their SMTP server and login, the
-- accounts' folders, messages, their attachments, the folder a message is in, SMS records. Only the columns those
-- objects and the code's folder lookup read or write.
CREATE TABLE IF NOT EXISTS CDN.MailKontaEMail (
  MKE_MKEID SERIAL PRIMARY KEY,
  MKE_Nazwa VARCHAR(255) NOT NULL DEFAULT '',
  MKE_EMail VARCHAR(255) NOT NULL DEFAULT '',
  MKE_OpisOd VARCHAR(255) NOT NULL DEFAULT '',
  MKE_Nieaktywne INTEGER NOT NULL DEFAULT 0,
  MKE_NieWyswietlaj INTEGER NOT NULL DEFAULT 0,
  MKE_POP3 VARCHAR(255) NOT NULL DEFAULT '',
  MKE_SMTP VARCHAR(255) NOT NULL DEFAULT '',
  MKE_SMTPPort INTEGER NOT NULL DEFAULT 25,
  MKE_SMTPSSL INTEGER NOT NULL DEFAULT 0,
  MKE_Uzytkownik VARCHAR(255) NOT NULL DEFAULT '',
  MKE_Haslo VARCHAR(1024) NOT NULL DEFAULT '',
  MKE_MetodaAutoryzacji INTEGER NOT NULL DEFAULT 0,
  MKE_RefreshToken VARCHAR(4000) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS CDN.MailFoldery (
  MFL_MFLID SERIAL PRIMARY KEY,
  MFL_MKEID INTEGER NOT NULL REFERENCES CDN.MailKontaEMail (MKE_MKEID),
  MFL_Nazwa VARCHAR(255) NOT NULL DEFAULT '',
  MFL_Typ INTEGER NOT NULL,
  MFL_Systemowy INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS CDN.MailWiadomosci (
  MWD_MWDID SERIAL PRIMARY KEY,
  MWD_MKEID INTEGER NULL,
  MWD_Adresaci TEXT NULL,
  MWD_DoWiadomosci TEXT NULL,
  MWD_UkrytyDW TEXT NULL,
  MWD_Temat VARCHAR(1024) NULL,
  MWD_Tresc TEXT NULL,
  MWD_TrescHTML TEXT NULL,
  MWD_Format INTEGER NULL,
  MWD_Status INTEGER NULL,
  MWD_Watek VARCHAR(1024) NULL,
  MWD_Watkowanie INTEGER NULL,
  MWD_ProcId INTEGER NULL,
  MWD_Windykacja INTEGER NULL,
  MWD_PodpisTyp INTEGER NULL,
  MWD_ObjId INTEGER NULL,
  MWD_ObjType INTEGER NULL,
  MWD_ObjSubType INTEGER NULL,
  MWD_PodmiotAdresatTyp INTEGER NULL,
  MWD_PodmiotAdresatID INTEGER NULL
);

CREATE TABLE IF NOT EXISTS CDN.MailZalaczniki (
  MZA_MZAID SERIAL PRIMARY KEY,
  MZA_MWDID INTEGER NOT NULL REFERENCES CDN.MailWiadomosci (MWD_MWDID),
  MZA_Typ INTEGER NOT NULL,
  MZA_Nazwa VARCHAR(255) NOT NULL,
  MZA_Dane BYTEA NOT NULL
);

CREATE TABLE IF NOT EXISTS CDN.MailIdentyfikatory (
  MID_MWDID INTEGER NOT NULL REFERENCES CDN.MailWiadomosci (MWD_MWDID),
  MID_MFLID INTEGER NOT NULL REFERENCES CDN.MailFoldery (MFL_MFLID),
  MID_MKEID INTEGER NOT NULL REFERENCES CDN.MailKontaEMail (MKE_MKEID)
);

CREATE TABLE IF NOT EXISTS CDN.Sms (
  SMS_SmsId SERIAL PRIMARY KEY,
  SMS_Status INTEGER NULL,
  SMS_DataDok TIMESTAMP NULL,
  SMS_Telefon VARCHAR(50) NULL,
  SMS_Tresc TEXT NULL,
  SMS_IdNadawcy INTEGER NULL,
  SMS_NazwaNadawcy VARCHAR(255) NULL,
  SMS_WyslanoUTF8 INTEGER NULL,
  SMS_Windykacja INTEGER NULL,
  SMS_ProcId INTEGER NULL,
  SMS_PodmiotAdresatTyp INTEGER NULL,
  SMS_PodmiotAdresatID INTEGER NULL,
  SMS_PrzedstawicielId INTEGER NULL,
  SMS_ObjType INTEGER NULL,
  SMS_ObjId INTEGER NULL,
  SMS_SzablonId INTEGER NULL
);

-- The system currency: SqlUtils' SystemCurrencySymbol reads the symbol of the currency with ID 1 from the configuration
-- database (012's analyses, which a form with an analyses component loads when it opens, e.g. 014's list-column
-- customization screen). Only the columns that read uses.
CREATE TABLE IF NOT EXISTS CDN.WalNazwy (
  WNa_WNaID INTEGER PRIMARY KEY,
  WNa_Symbol VARCHAR(3) NOT NULL
);
INSERT INTO CDN.WalNazwy (WNa_WNaID, WNa_Symbol) VALUES (1, 'PLN') ON CONFLICT DO NOTHING;

-- The analyses (012 Analizy, 011's ListaAnalizDataProvider): standard and the users' own, the columns the analyses
-- list reads.
CREATE TABLE IF NOT EXISTS CDN.Analizy (
  Anl_Standardowa SMALLINT NOT NULL,
  Anl_ID INTEGER NOT NULL,
  Anl_Nazwa VARCHAR(255) NOT NULL DEFAULT '',
  Anl_Typ INTEGER NOT NULL DEFAULT 0,
  Anl_Wersja VARCHAR(50) NULL,
  PRIMARY KEY (Anl_Standardowa, Anl_ID)
);
