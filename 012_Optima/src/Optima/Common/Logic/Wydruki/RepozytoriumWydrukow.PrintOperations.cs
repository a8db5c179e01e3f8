/*
 * Persists print definitions and their links to print sets in the configuration database, and
 * exports print-set trees to XML. Each write opens its own connection from
 * OptimaContext.Instance.Data.CreateConfigConnection(). Most writes run inside a transaction that
 * is rolled back when an exception occurs, and the exception is then rethrown. Most writes first
 * call a matching SprawdzMozliwosc check. Attaching and detaching can either own their connection
 * or join a caller's command, which lets SwitchPrintSet run both steps as one transaction. Export
 * reads set attachments for a procedure and then for each of its contexts, and passes every set
 * the operator may use to ExportPrintSet.
 */
using System;
using System.Data;
using System.Xml;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic;

namespace Optima.Common.Logic.Wydruki
{
	public partial class RepozytoriumWydrukow
		: IRepozytoriumWydrukow
	{
		/// <summary>
		/// Saves a print through the stored procedure [CDN].[Wydruk_Zmien], releasing the edit mark
		/// both before and after the save. If the first release fails, only an administrator goes
		/// on to save. Whether or not the save runs, the mark is released again. A LockedItem
		/// exception is then thrown if either the procedure or the first release reported a
		/// failure.
		/// </summary>
		private void UpdatePrint(Wydruk pWydruk)
		{
			// Runs before anything else, so a rejected change leaves both the edit mark and the
			// database untouched.
			SprawdzMozliwoscZmianyWydruku(pWydruk);

			bool errorDbOperator = false;
			bool errorSchemaOperator = false;
			string errorOperator = "";
			// A false return sets errorSchemaOperator. It does not end the method, because the
			// final release and the exception still follow below.
			if (!ZwolnijEdycjeWydruku(pWydruk, out errorOperator))
				errorSchemaOperator = true;
			// An administrator skips past a failed release and saves anyway. The exception at the
			// end is still raised for them.
			if ((!errorSchemaOperator) || (OptimaContext.Instance.LoginData.IsAdmin))
			{
				using (IDbConnection myConnection = OptimaContext.Instance.Data.CreateConfigConnection())
				{
					IDbTransaction myTransaction = null;
					try
					{
						myTransaction = myConnection.BeginTransaction();
						IDbCommand myCommand = myConnection.CreateCommand();
						myCommand.Transaction = myTransaction;
						myCommand.CommandType = CommandType.StoredProcedure;
						myCommand.CommandText = "[CDN].[Wydruk_Zmien]";
						// Cleared before the parameters are built, so @Wydruk_Edycja reaches the
						// procedure as an empty string.
						pWydruk.Edycja = string.Empty;
						// false selects the update set of parameters: @Wydruk_ID, @Wydruk_TS_Mod
						// and @SupervisorMode are added, and the @Wydruk_OpeZal* group is left
						// out.
						this.AddPrintParameters(pWydruk, myCommand, false);
						IDbDataParameter paramResult = myCommand.CreateParameter();
						paramResult.ParameterName = "@res";
						// The procedure reports success as 1 in @res. The initial -1 means any
						// other value, including one the procedure never set, counts as failure.
						paramResult.Value = -1;
						paramResult.Direction = ParameterDirection.Output;
						myCommand.Parameters.Add(paramResult);
						IDbDataParameter paramErrorText = myCommand.CreateParameter();
						paramErrorText.ParameterName = "@errorText";
						paramErrorText.Value = "";
						paramErrorText.DbType = DbType.String;
						// With Size 20 the text returned in @errorText is limited to 20
						// characters.
						paramErrorText.Size = 20;
						paramErrorText.Direction = ParameterDirection.Output;
						myCommand.Parameters.Add(paramErrorText);
						// Output parameter values can be read only after the command has executed.
						myCommand.ExecuteScalar();
						int result = Convert.ToInt32(paramResult.Value);
						// On failure the transaction is rolled back rather than committed. The
						// finally block closes the connection afterwards as well.
						if (result != 1)
						{
							errorDbOperator = true;
							errorOperator = paramErrorText.Value.ToString();
							myTransaction.Rollback();
							myConnection.Close();
						}
						else
						{
							myCommand.CommandType = CommandType.Text;
							myTransaction.Commit();
						}
					}
					catch (Exception)
					{
						// A failure inside Rollback is swallowed, so the bare throw rethrows the
						// original exception with its stack trace intact.
						try
						{
							if (myTransaction != null)
								myTransaction.Rollback();
						}
						catch (Exception)
						{
						}
						throw;
					}
					finally
					{
						myConnection.Close();
					}
				}
			}
			// This second release runs on every path that returns normally. Its out value replaces
			// errorOperator, so both exceptions below carry the name it reports.
			ZwolnijEdycjeWydruku(pWydruk, out errorOperator);
			// Checked before the release flag, so when both flags are set only this throw is
			// reached. Both throws use the same message id.
			if (errorDbOperator)
				throw new Exceptions.OptimaMessageException(OptimaMessageId.LockedItem, new MessageParameter("Operator", errorOperator));
			if (errorSchemaOperator)
				throw new Exceptions.OptimaMessageException(OptimaMessageId.LockedItem, new MessageParameter("Operator", errorOperator));
		}

		private void AddPrintParameters(Wydruk pWydruk, IDbCommand pCommand, bool bAktualizowany)
		{
			IDbDataParameter param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Standardowy";
			// Uses the same BoolToSqlFlag conversion that the SQL text elsewhere in this class
			// applies to the Standardowy columns.
			param.Value = BoolToSqlFlag(pWydruk.Standardowy);
			pCommand.Parameters.Add(param);
			if (!bAktualizowany)
			{
				param = pCommand.CreateParameter();
				param.ParameterName = "@Wydruk_ID";
				param.Value = pWydruk.ID;
				pCommand.Parameters.Add(param);
				param = pCommand.CreateParameter();
				param.ParameterName = "@Wydruk_TS_Mod";
				param.Value = pWydruk.TS_Mod;
				pCommand.Parameters.Add(param);
				param = pCommand.CreateParameter();
				param.ParameterName = "@SupervisorMode";
				// Taken from the repository's supervisorMode field, not from the print.
				param.Value = BoolToSqlFlag(supervisorMode);
				pCommand.Parameters.Add(param);
			}
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Nazwa";
			param.Value = pWydruk.Nazwa;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Rodzaj";
			param.Value = pWydruk.Rodzaj;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Typ";
			param.Value = pWydruk.Typ;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Podtyp";
			param.Value = pWydruk.Podtyp;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_TypObslugiZaznaczen";
			// Enum values are cast to int so the provider receives a number, not an enum object.
			// @Wydruk_ObslugaKolejki and @Wydruk_Duplex below follow the same rule.
			param.Value = (int)pWydruk.TypObslugiZaznaczen;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_ObslugaKolejki";
			param.Value = (int)pWydruk.TypObslugiKolejki;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Seryjny";
			param.Value = pWydruk.Seryjny;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Definicja";
			param.Value = pWydruk.DefinicjaDB;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_RozmiarDefinicji";
			param.Value = pWydruk.RozmiarDefinicji;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Kompresja";
			param.Value = pWydruk.Kompresja;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_UkryjDefinicje";
			param.Value = pWydruk.UkryjDefinicje;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Parametry";
			param.Value = pWydruk.Parametry;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Warunek";
			param.Value = pWydruk.WarunekPodstawowy;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_WarunekAuto";
			param.Value = pWydruk.WarunekAuto;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_DomyslnyTypUrzadzenia";
			param.Value = pWydruk.DomyslnyTypUrzadzenia;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_DomyslnyFormatEksportu";
			param.Value = pWydruk.DomyslnyFormatEksportu;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_WzorzecNazwyPlikuWynikowego";
			// The file-name pattern is not sent as the print holds it. It goes through
			// WydrukiNarzedziaLogic first, and the result is what gets stored.
			param.Value = WydrukiNarzedziaLogic.
				UsunBialeZnakiZeZmiennychWeWzorcuNazwyPlikuWynikowegoWydruku(pWydruk.WzorzecNazwyPlikuWynikowego);
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_LaczPDF";
			param.Value = pWydruk.LaczPDF;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_IloscKopii";
			param.Value = pWydruk.IloscKopii;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_SortujKopie";
			param.Value = pWydruk.SortujKopie;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_KopiaEl";
			param.Value = pWydruk.KopiaEl;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_KopiaElGdzie";
			param.Value = pWydruk.KopiaElGdzie;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_PodpisCyfrowy";
			param.Value = pWydruk.PodpisCyfrowy;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_eTeczka";
			param.Value = pWydruk.eTeczka;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_eTeczkaCzesc";
			param.Value = pWydruk.eTeczkaCzesc;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_IgnorujFiltrApp";
			param.Value = pWydruk.IgnorujFiltrApp;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_IgnorujKluczApp";
			param.Value = pWydruk.IgnorujKluczApp;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_MarginesL";
			param.Value = pWydruk.MarginesL;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_MarginesG";
			param.Value = pWydruk.MarginesG;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_DrukarkaDomyslna";
			param.Value = pWydruk.DrukarkaDomyslnaDB;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Duplex";
			param.Value = (int)pWydruk.Duplex;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Eco";
			param.Value = pWydruk.Eco;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_ZrodloDanychFirmy";
			param.Value = pWydruk.ZrodloDanychFirmy;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_OdswiezDanePoWykonaniu";
			param.Value = pWydruk.OdswiezDanePoWykonaniu;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Opis";
			param.Value = pWydruk.Opis;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Wersja";
			param.Value = pWydruk.Wersja;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Autor";
			param.Value = pWydruk.Autor;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Haslo";
			param.Value = pWydruk.Haslo;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Haslo_chk";
			param.Value = pWydruk.Haslo_Chk;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_Edycja";
			param.Value = pWydruk.Edycja;
			pCommand.Parameters.Add(param);

			// Only the insert variant sends the @Wydruk_OpeZal* values, which come from the
			// print's own OpeZal properties.
			if (bAktualizowany)
			{
				param = pCommand.CreateParameter();
				param.ParameterName = "@Wydruk_OpeZalId";
				param.Value = pWydruk.OpeZalID;
				pCommand.Parameters.Add(param);
				param = pCommand.CreateParameter();
				param.ParameterName = "@Wydruk_OpeZalKod";
				param.Value = pWydruk.OpeZalKod;
				pCommand.Parameters.Add(param);
				param = pCommand.CreateParameter();
				param.ParameterName = "@Wydruk_OpeZalNazwisko";
				param.Value = pWydruk.OpeZalNazwisko;
				pCommand.Parameters.Add(param);
			}

			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_OpeModId";
			// The modifier identity comes from OptimaContext.Instance.LoginData, not from the
			// print, so each save records the operator who is currently logged in.
			param.Value = OptimaContext.Instance.LoginData.OperatorId;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_OpeModKod";
			param.Value = OptimaContext.Instance.LoginData.Login.OperatorParam.Akronim;
			pCommand.Parameters.Add(param);
			param = pCommand.CreateParameter();
			param.ParameterName = "@Wydruk_OpeModNazwisko";
			param.Value = OptimaContext.Instance.LoginData.Login.OperatorParam.Nazwisko;
			pCommand.Parameters.Add(param);
		}

		/// <summary>
		/// Attaches a print to a set by inserting a row into cdn.WdrPodlaczeniaWydrukow at the end
		/// of that set's order. When pCommand is null, the method opens its own connection and
		/// transaction, commits, and closes. Otherwise it runs on the caller's command and
		/// transaction and neither commits, rolls back nor closes.
		/// </summary>
		private void PrivateAplikujPodlaczenieWydruku(Wydruk pWydruk, ZestawWydrukow pZestawWydrukow, IDbCommand pCommand)
		{
			SprawdzMozliwoscPodlaczeniaWydruku(pWydruk, pZestawWydrukow);

			IDbConnection myConnection = null;
			IDbCommand myCommand = null;
			if (pCommand == null)
				myConnection = OptimaContext.Instance.Data.CreateConfigConnection();
			else
				myConnection = pCommand.Connection;
			IDbTransaction myTransaction = null;
			try
			{
				if (pCommand == null)
				{
					myTransaction = myConnection.BeginTransaction();
					myCommand = myConnection.CreateCommand();
					myCommand.Transaction = myTransaction;
				}
				else
					myCommand = pCommand;
				int lp = 0;
				// The next position is the current maximum WdPW_Lp plus one. IsNull turns an empty
				// set into 0, so the first print gets 1. Example: positions 1, 2 and 5 give the
				// new print 6.
				myCommand.CommandText = string.Format(
					"SELECT IsNull(MAX(WdPW_Lp), 0) FROM cdn.WdrPodlaczeniaWydrukow" + 
						" WHERE WdPW_Standardowy = {0} AND WdPW_WdZID = {1}",
					BoolToSqlFlag(pWydruk.Standardowy), pZestawWydrukow.ID);
				// The direct (int) cast requires the scalar to come back as an int.
				lp = (int)myCommand.ExecuteScalar();
				lp++;
				// The new link starts with an empty condition and an empty edit column.
				myCommand.CommandText = string.Format(
					"INSERT INTO cdn.WdrPodlaczeniaWydrukow" + 
						" (WdPW_Standardowy, WdPW_WdZID, WdPW_WdrID, WdPW_Warunek, WdPW_Lp, WdPW_Edycja)" +
						" VALUES ({0}, {1}, {2}, '', {3}, '')",
					BoolToSqlFlag(pWydruk.Standardowy), pZestawWydrukow.ID, pWydruk.ID, lp);
				myCommand.ExecuteScalar();
				// Commits only a transaction this method started. A caller's transaction is left
				// for the caller to finish.
				if (pCommand == null)
					myTransaction.Commit();
			}
			catch (Exception)
			{
				try
				{
					// Rolls back only a transaction this method owns. With a caller's command, the
					// exception goes up to the caller, who rolls back.
					if ((pCommand == null) && (myTransaction != null))
						myTransaction.Rollback();
				}
				catch (Exception)
				{
				}
				throw;
			}
			finally
			{
				if (pCommand == null)
					myConnection.Close();
			}
		}

		/// <summary>
		/// Removes the link between a print and a set. Without pCommand it runs on its own
		/// connection with no transaction. With pCommand it runs inside whatever transaction the
		/// caller attached. The Lp values of the remaining links are left as they are, so gaps can
		/// appear. Appending uses MAX+1, so a gap never produces a duplicate position.
		/// </summary>
		private void DetachPrint(Wydruk pWydruk, ZestawWydrukow pZestawWydrukow, IDbCommand pCommand)
		{
			SprawdzMozliwoscOdlaczeniaWydruku(pWydruk, pZestawWydrukow);

			IDbConnection myConnection = null;
			IDbCommand myCommand = null;
			if (pCommand == null)
				myConnection = OptimaContext.Instance.Data.CreateConfigConnection();
			else
				myConnection = pCommand.Connection;
			if (pCommand == null)
				myCommand = myConnection.CreateCommand();
			else
				myCommand = pCommand;
			myCommand.CommandText = string.Format(
				"DELETE FROM cdn.WdrPodlaczeniaWydrukow" + 
					" WHERE WdPW_Standardowy = {0} AND WdPW_WdZID = {1} AND WdPW_WdrID = {2}",
					BoolToSqlFlag(pWydruk.Standardowy), pZestawWydrukow.ID, pWydruk.ID);
			myCommand.ExecuteScalar();
			if (pCommand == null)
				myConnection.Close();
		}

		/// <summary>
		/// Moves a print link from its current set to pNowyZestaw by detaching and reattaching in a
		/// single transaction. The same PodlaczenieWydruku object is returned with its Zestaw
		/// property replaced.
		/// </summary>
		private PodlaczenieWydruku SwitchPrintSet(
			PodlaczenieWydruku pPodlaczenieWydruku, ZestawWydrukow pNowyZestaw)
		{
			SprawdzMozliwoscPrzelaczeniaWydruku(pPodlaczenieWydruku, pNowyZestaw);

			Wydruk wydruk = pPodlaczenieWydruku.Wydruk;
			// The current set is read before the move, because pPodlaczenieWydruku.Zestaw is
			// overwritten below.
			ZestawWydrukow poprawnyZestaw = pPodlaczenieWydruku.Zestaw;
			IDbConnection myConnection = null;
			IDbCommand myCommand = null;
			myConnection = OptimaContext.Instance.Data.CreateConfigConnection();
			IDbTransaction myTransaction = null;
			try
			{
				myTransaction = myConnection.BeginTransaction();
				myCommand = myConnection.CreateCommand();
				myCommand.Transaction = myTransaction;
				// Passing myCommand puts both steps in this transaction, so a failure while
				// attaching also undoes the delete.
				DetachPrint(wydruk, poprawnyZestaw, myCommand);
				// The print receives MAX+1 in the new set and therefore lands at the end of its
				// order, whatever position it held before.
				PrivateAplikujPodlaczenieWydruku(wydruk, pNowyZestaw, myCommand);
				// Set before Commit, so the object already points to the new set when Commit runs.
				pPodlaczenieWydruku.Zestaw = pNowyZestaw;
				myTransaction.Commit();
			}
			catch (Exception)
			{
				try
				{
					if (myTransaction != null)
						myTransaction.Rollback();
				}
				catch (Exception)
				{
				}
				throw;
			}
			finally
			{
				myConnection.Close();
			}
			return pPodlaczenieWydruku;
		}

		/// <summary>
		/// Swaps the position of a link with its nearest neighbour in the same set. Only the sign
		/// of pOffset matters, not its size. Returns true when a swap happened. Returns false when
		/// no neighbour exists, or when the link is standard and the repository is not in
		/// supervisor mode.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		private bool ShiftPrintPosition(PodlaczenieWydruku pPodlaczenieWydruku, int pOffset)
		{
			SprawdzMozliwoscPodniesieniaObnizeniaWydruku(pPodlaczenieWydruku);

			// Standard links can be reordered only in supervisor mode. Otherwise the method
			// returns before opening a connection.
			if ((!supervisorMode) && (pPodlaczenieWydruku.Standardowy))
				return false;

			bool result = false;
			int activeWydrukID = pPodlaczenieWydruku.Wydruk.ID;
			int activeWydrukLp = pPodlaczenieWydruku.Lp;
			using (IDbConnection myConnection = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbTransaction myTransaction = null;
				try
				{
					myTransaction = myConnection.BeginTransaction();
					IDbCommand myCommand = myConnection.CreateCommand();
					myCommand.Transaction = myTransaction;
					// Restricts every query below to the link's own set.
					string zestawIdCondition = " AND WdPW_WdZID = " + pPodlaczenieWydruku.Zestaw.ID.ToString();
					string operatorRight;
					string additional;
					// Example with positions 1, 3 and 7 and the active link at 3. A positive
					// offset selects Lp < 3 in descending order, giving 1. Zero or a negative
					// offset selects Lp > 3 in ascending order, giving 7.
					if (pOffset > 0)
					{
						operatorRight = "<";
						additional = " DESC";
					}
					else
					{
						operatorRight = ">";
						additional = "";
					}
					myCommand.CommandText = string.Format(
						"SELECT TOP 1 ID = IsNull(WdPW_WdrID, 0), Lp = IsNull(WdPW_Lp, 0)" +
							" FROM cdn.WdrPodlaczeniaWydrukow WHERE WdPW_Standardowy = {0}{1}" +
							" AND WdPW_Lp {2} {3} ORDER BY Lp{4}",
						BoolToSqlFlag(pPodlaczenieWydruku.Standardowy), zestawIdCondition, 
						operatorRight, pPodlaczenieWydruku.Lp, additional);
					IDataReader dr = myCommand.ExecuteReader();
					if (dr.Read())
					{
						int neighbourWydrukID = Convert.ToInt32(dr["ID"]);
						int neighbourWydrukLp = Convert.ToInt32(dr["Lp"]);
						// The reader is closed before the command is reused, because a connection
						// with an open reader cannot run another command.
						dr.Close();
						// The swap takes three steps, with the neighbour parked at -1 first, so no
						// two links in the set hold the same Lp at any step. Example: active at 3,
						// neighbour at 1: neighbour becomes -1, active becomes 1, neighbour
						// becomes 3.
						myCommand.CommandText = string.Format(
							"UPDATE cdn.WdrPodlaczeniaWydrukow SET WdPW_Lp = -1 WHERE WdPW_Standardowy = {0}" +
								" AND WdPW_WdrID = {1}{2}",
							BoolToSqlFlag(pPodlaczenieWydruku.Standardowy), neighbourWydrukID, zestawIdCondition);
						myCommand.ExecuteScalar();
						myCommand.CommandText = string.Format(
							"UPDATE cdn.WdrPodlaczeniaWydrukow SET WdPW_Lp = {0} WHERE WdPW_Standardowy = {1}" +
								" AND WdPW_WdrID = {2}{3}",
							neighbourWydrukLp, BoolToSqlFlag(pPodlaczenieWydruku.Standardowy), activeWydrukID, zestawIdCondition);
						myCommand.ExecuteScalar();
						myCommand.CommandText = string.Format(
							"UPDATE cdn.WdrPodlaczeniaWydrukow SET WdPW_Lp = {0} WHERE WdPW_Standardowy = {1}" +
								" AND WdPW_WdrID = {2}{3}",
							activeWydrukLp, BoolToSqlFlag(pPodlaczenieWydruku.Standardowy), neighbourWydrukID, zestawIdCondition);
						myCommand.ExecuteScalar();
						result = true;
					}
					else
						dr.Close();
					// Also commits when no neighbour was found. Nothing was changed in that case,
					// and result stays false.
					myTransaction.Commit();
				}
				catch (Exception)
				{
					try
					{
						if (myTransaction != null)
							myTransaction.Rollback();
					}
					catch (Exception)
					{
					}
					throw;
				}
				finally
				{
					myConnection.Close();
				}
			}
			return result;
		}

		/// <summary>
		/// Deletes the print's row from cdn.Wydruki, matched on Standardowy and ID, in its own
		/// transaction after the deletion check. The code here deletes no link rows.
		/// </summary>
		private void DeletePrint(Wydruk pWydruk)
		{
			SprawdzMozliwoscUsunieciaWydruku(pWydruk, RodzajWydruku.RegularnyWydruk);

			using (IDbConnection myConnection = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbTransaction myTransaction = null;
				try
				{
					myTransaction = myConnection.BeginTransaction();
					IDbCommand myCommand = myConnection.CreateCommand();
					myCommand.Transaction = myTransaction;
					myCommand.CommandText = string.Format(
						"DELETE FROM cdn.Wydruki WHERE Wdr_Standardowy = {0} AND Wdr_ID = {1}",
							BoolToSqlFlag(pWydruk.Standardowy), pWydruk.ID);
					myCommand.ExecuteScalar();
					myTransaction.Commit();
				}
				catch (Exception)
				{
					try
					{
						if (myTransaction != null)
							myTransaction.Rollback();
					}
					catch (Exception)
					{
					}
					throw;
				}
				finally
				{
					myConnection.Close();
				}
				pWydruk = null;
			}
		}

		/// <summary>
		/// Stores a new condition on a print link. It first tries to release the condition's edit
		/// mark, and only an administrator continues if that fails. The update runs without a
		/// transaction. The LockedItem exception is thrown after it, so an administrator's change
		/// is saved and the exception is still raised.
		/// </summary>
		private void SetPrintCondition(PodlaczenieWydruku pPodlaczenieWydruku, string pWarunek)
		{
			bool errorOperator = false;
			string operatorName = "";
			if (!ZwolnijEdycjeWarunkuWydruku(pPodlaczenieWydruku, out operatorName))
				errorOperator = true;
			if ((!errorOperator) || (OptimaContext.Instance.LoginData.IsAdmin))
			{
				IDbConnection myConnection = null;
				IDbCommand myCommand = null;
				myConnection = OptimaContext.Instance.Data.CreateConfigConnection();
				using (myConnection)
				{
					myCommand = myConnection.CreateCommand();
					// pWarunek is formatted with its ToSql extension. The other values are numbers
					// or the BoolToSqlFlag result.
					myCommand.CommandText = string.Format(
						"UPDATE cdn.WdrPodlaczeniaWydrukow SET WdPW_Warunek = {0}" +
							" WHERE WdPW_Standardowy = {1} AND WdPW_WdZID = {2} AND WdPW_WdrID = {3}",
						pWarunek.ToSql(), BoolToSqlFlag(pPodlaczenieWydruku.Standardowy), 
						pPodlaczenieWydruku.Zestaw.ID, pPodlaczenieWydruku.Wydruk.ID);
					myCommand.ExecuteScalar();
					// The object is updated only after ExecuteScalar returns, so a failed update
					// leaves the in-memory condition unchanged.
					pPodlaczenieWydruku.Warunek = pWarunek;
				}
			}
			if (errorOperator)
				throw new Exceptions.OptimaMessageException(OptimaMessageId.LockedItem, new MessageParameter("Operator", operatorName));
		}

		/// <summary>
		/// Toggles a row in cdn.WdrZakazyDoWydrukow for one print and one operator. A single SQL
		/// batch deletes the row if it exists and inserts it otherwise, so calling the method twice
		/// restores the original state.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		private void ToggleOperatorExclusion(ZestawWydrukow pZestaw, Wydruk pWydruk, int pOpeID)
		{
			using (IDbConnection myConnection = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbCommand myCommand = myConnection.CreateCommand();
				try
				{
					// The same condition serves both the EXISTS test and the DELETE, so the two
					// always match the same row.
					string whereCondition = 
						"WdZW_Standardowy = " + BoolToSqlFlag(pWydruk.Standardowy) + 
						" AND WdZW_WdrID = " + pWydruk.ID +
						" AND WdZW_OpeID = " + pOpeID;
					myCommand.CommandText = string.Format(
						"IF EXISTS (SELECT * FROM cdn.WdrZakazyDoWydrukow WHERE {0}) " +
						" DELETE cdn.WdrZakazyDoWydrukow WHERE {0} " +
						"ELSE " +
						"  INSERT INTO cdn.WdrZakazyDoWydrukow (WdZW_Standardowy, WdZW_WdrID, WdZW_OpeID) " +
						"  VALUES ({1}, {2}, {3})",
						whereCondition, BoolToSqlFlag(pWydruk.Standardowy), pWydruk.ID, pOpeID);
					myCommand.ExecuteScalar();
				}
				finally {
					myConnection.Close();
				}
			}
		}

		/// <summary>
		/// Toggles the default print for one procedure, context, print kind and operator in
		/// cdn.WdrDomyslne. If this exact print is already the operator's default, the row is
		/// deleted. If another default exists in the same slot, it is repointed to this print.
		/// Otherwise a new row is inserted. The cached default for the procedure and context is
		/// dropped after the commit.
		/// </summary>
		[System.ComponentModel.Localizable(false)]
		private void SetDefaultPrint(PodlaczenieZestawuWydrukow pPodlaczenieZestawuWydrukow, 
			PodlaczenieWydruku pPodlaczenieWydruku, int pOpeID)
		{
			IDbConnection myConnection = null;
			IDbCommand myCommand = null;
			myConnection = OptimaContext.Instance.Data.CreateConfigConnection();
			IDbTransaction myTransaction = null;
			using (myConnection)
			{
				try
				{
					myTransaction = myConnection.BeginTransaction();
					myCommand = myConnection.CreateCommand();
					myCommand.Transaction = myTransaction;
					int procID = pPodlaczenieZestawuWydrukow.ProcID;
					int kontID = pPodlaczenieZestawuWydrukow.KontID;
					// The print kind falls back in a chain: the set's Rodzaj first, then the
					// print's, then the set's after LadujDaneStartowe reloads it. Example: a set
					// with Rodzaj 0 and a print with Rodzaj 2 uses 2.
					int rodzajID = Convert.ToInt32(pPodlaczenieZestawuWydrukow.ZestawWydrukow.Rodzaj);
					if (rodzajID == 0)
					{
						rodzajID = Convert.ToInt32(pPodlaczenieWydruku.Wydruk.Rodzaj);
						if (rodzajID == 0)
						{
							pPodlaczenieZestawuWydrukow.ZestawWydrukow.LadujDaneStartowe();
							rodzajID = Convert.ToInt32(pPodlaczenieZestawuWydrukow.ZestawWydrukow.Rodzaj);
						}
					}
					// Convert.ToInt32 on a bool yields 1 for true and 0 for false.
					int standardowy = Convert.ToInt32(pPodlaczenieZestawuWydrukow.ZestawWydrukow.Standardowy);
					int zestawID = pPodlaczenieZestawuWydrukow.ZestawWydrukow.ID;
					int wydrukID = pPodlaczenieWydruku.Wydruk.ID;
					// whereConditionDomyslny identifies the slot: procedure, context and kind.
					// whereConditionUID adds the exact set and print. Each is extended with the
					// operator before use.
					string whereConditionDomyslny = "WdD_ProcID = " + procID + " AND WdD_KontID = " + kontID + " AND WdD_Rodzaj = " + rodzajID;
					string whereConditionUID = whereConditionDomyslny + " AND WdD_Standardowy = " + standardowy + " AND WdD_WdZID = " + zestawID + " AND WdD_WdrID = " + wydrukID;
					string whereConditionDomyslnyOpe = whereConditionDomyslny + " AND WdD_OpeID = " + pOpeID;
					string whereConditionUIDOpe = whereConditionUID + " AND WdD_OpeID = " + pOpeID;
					// Placeholder {3} matches the exact default for this operator, which is the
					// delete case. Placeholder {4} matches any default in the operator's slot,
					// which is the update case. The insert uses the plain values.
					myCommand.CommandText = string.Format(
						"IF EXISTS (SELECT * FROM cdn.WdrDomyslne WHERE {3}) " +
							"DELETE cdn.WdrDomyslne WHERE {3} " +
							"ELSE IF EXISTS (SELECT * FROM cdn.WdrDomyslne WHERE {4}) " +
							"UPDATE cdn.WdrDomyslne SET WdD_Standardowy = {5}, WdD_WdZID = {6}, WdD_WdrID = {7} WHERE {4} " +
							"ELSE INSERT INTO cdn.WdrDomyslne (WdD_ProcID, WdD_KontID, WdD_OpeID, WdD_Standardowy, WdD_WdZID, WdD_WdrId, WdD_Rodzaj) " +
							"VALUES({0}, {1}, {2}, {5}, {6}, {7}, {8})",
						procID, kontID, pOpeID, whereConditionUIDOpe, whereConditionDomyslnyOpe, standardowy, zestawID, wydrukID, rodzajID);
					myCommand.ExecuteScalar();
					myTransaction.Commit();
					// The cache is touched only after the commit succeeds, so a rolled-back change
					// leaves it as it was. The entry is dropped, as the toggle may have deleted the
					// row, so the next lookup reads the default from the database.
					printCache.DelDomyslny((ProcedureId)procID, kontID);
				}
				catch (Exception)
				{
					try
					{
						if (myTransaction != null)
							myTransaction.Rollback();
					}
					catch (Exception)
					{
					}
					throw;
				}
				finally
				{
					myConnection.Close();
				}
			}
		}

		/// <summary>
		/// Exports the print sets attached at procedure level, where KontID is 0, and then the sets
		/// of each context of pProcID into pDocument. Each set is filtered by the requested print
		/// kinds and kept only if DostepnyDlaOperatora is true. pLog.StopRequested is checked
		/// before each set and each context, and ends the loop it is checked in.
		/// </summary>
		private void ExportPrintTree(ParametryEksportuImportuWydrukow pParametryEksportu,
			XmlDocument pDocument, XmlNode pRootNode, ProcedureId pProcID, Log.ILog pLog)
		{
			DrzewoWydrukowProcedura pdrpr = new DrzewoWydrukowProcedura(
				pProcID, pParametryEksportu.RodzajeWydrukow);
			// Despite the name, this holds the procedure id. The context id for this level is the
			// literal 0.
			int idKontekstu = (int)pProcID;
			using (IDbConnection myConnection = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbCommand myCommand = myConnection.CreateCommand();
				myCommand.CommandText = OptimaContext.Instance.Data.Query
					.Select("WdPZ_ProcID, WdPZ_KontID, WdPZ_Standardowy, WdPZ_WdZID ")
					.From("CDN.WdrPodlaczeniaZestawow LEFT OUTER JOIN CDN.WdrZestawy"
						+ " ON WdZ_Standardowy = WdPZ_Standardowy AND WdZ_ID = WdPZ_WdZID")
					.Where("WdPZ_ProcID = " + idKontekstu.ToString() + " AND WdPZ_KontID = 0 AND " +
						   GetSQlKlauzulaWhereRodzajeWydrukow("WdZ", pParametryEksportu.RodzajeWydrukow)).ToString();
				// All rows are read into pdrpr before any export runs, so no reader is open while
				// ExportPrintSet works.
				IDataReader dr = myCommand.ExecuteReader();
				while (dr.Read())
				{
					bool standardowy = Convert.ToBoolean(dr["WdPZ_Standardowy"]);
					int idZestawu = Convert.ToInt32(dr["WdPZ_WdZID"]);
					ZestawWydrukow zw = new ZestawWydrukow(standardowy, idZestawu, this);
					PodlaczenieZestawuWydrukow pzw = new PodlaczenieZestawuWydrukow(idKontekstu, 0, zw, this, true);
					// Sets the current operator may not use are left out of the export.
					if (pzw.ZestawWydrukow.DostepnyDlaOperatora) 
					{
						pdrpr.PodlaczeniaZestawowWydrukow.Add(pzw);
					}
				}
				myConnection.Close();
			}
			// Callers may pass null. The root element Zestawy is then created and appended
			// directly to the document.
			if (pRootNode == null)
			{
				pRootNode = pDocument.CreateElement("Zestawy");
				pDocument.AppendChild(pRootNode);
			}
			foreach (PodlaczenieZestawuWydrukow pzw in pdrpr.PodlaczeniaZestawowWydrukow) 
			{
				if (pLog.StopRequested) 
				{
					break;
				}
				ExportPrintSet(pDocument, pRootNode, pzw.ZestawWydrukow, pParametryEksportu, idKontekstu, 0, pLog);
			}
			// The contexts come from pdrpr.Konteksty, which the DrzewoWydrukowProcedura
			// constructor fills. They are exported after all procedure-level sets.
			for (int i = 0; i < pdrpr.Konteksty.Count; i++) 
			{
				if (pLog.StopRequested) 
				{
					break;
				}
				// The same root is passed down, so context sets sit alongside the procedure-level
				// sets under one Zestawy element.
				ExportContextTree(pParametryEksportu, pDocument, pRootNode, pProcID, pdrpr.Konteksty[i].KontID, pLog);
			}
		}

		/// <summary>
		/// Exports the print sets attached to one context of a procedure, using the same filtering
		/// by print kind and operator availability as ExportPrintTree. It creates the root Zestawy
		/// element itself when pRootNode is null, so it can also be called without ExportPrintTree.
		/// </summary>
		private void ExportContextTree(ParametryEksportuImportuWydrukow pParametryEksportu,
			XmlDocument pDocument, XmlNode pRootNode, ProcedureId pProcID, int pIDKontekstu, Log.ILog pLog)
		{
			if (pRootNode == null)
			{
				pRootNode = pDocument.CreateElement("Zestawy");
				pDocument.AppendChild(pRootNode);
			}
			// idKontekstu holds the procedure id, and pIDKontekstu is the context id used in the
			// KontID filter.
			int idKontekstu = (int)pProcID;
			DrzewoWydrukowKontekst kontx = new DrzewoWydrukowKontekst(
				pProcID, pIDKontekstu, pParametryEksportu.RodzajeWydrukow);
			using (IDbConnection myConnection = OptimaContext.Instance.Data.CreateConfigConnection())
			{
				IDbCommand myCommand = myConnection.CreateCommand();
				myCommand.CommandText = OptimaContext.Instance.Data.Query
					.Select("WdPZ_ProcID, WdPZ_KontID, WdPZ_Standardowy, WdPZ_WdZID ")
					.From("CDN.WdrPodlaczeniaZestawow LEFT OUTER JOIN CDN.WdrZestawy"
						+ " ON WdZ_Standardowy = WdPZ_Standardowy AND WdZ_ID = WdPZ_WdZID")
					.Where(string.Format("WdPZ_ProcID = {0} AND WdPZ_KontID = {1} AND {2}",
						idKontekstu, pIDKontekstu, GetSQlKlauzulaWhereRodzajeWydrukow("WdZ", pParametryEksportu.RodzajeWydrukow))).ToString();
				IDataReader dr = myCommand.ExecuteReader();
				while (dr.Read())
				{
					bool standardowy = Convert.ToBoolean(dr["WdPZ_Standardowy"]);
					int idZestawu = Convert.ToInt32(dr["WdPZ_WdZID"]);
					ZestawWydrukow zw = new ZestawWydrukow(standardowy, idZestawu, this);
					PodlaczenieZestawuWydrukow pzw = new PodlaczenieZestawuWydrukow(idKontekstu, pIDKontekstu, zw, this, true);
					if (pzw.ZestawWydrukow.DostepnyDlaOperatora)
					{
						kontx.PodlaczeniaZestawowWydrukow.Add(pzw);
					}
				}
				myConnection.Close();
			}
			foreach (PodlaczenieZestawuWydrukow pzw in kontx.PodlaczeniaZestawowWydrukow) 
			{
				if (pLog.StopRequested)
				{
					break;
				}
				// Procedure and context ids are taken from each attachment object rather than from
				// the parameters.
				ExportPrintSet(pDocument, pRootNode, pzw.ZestawWydrukow, pParametryEksportu, pzw.ProcID, pzw.KontID, pLog);
			}
		}

		/// <summary>
		/// Creates an empty XML document whose first child is an XML declaration for version 1.0
		/// with UTF-8 encoding, so any root appended later follows it.
		/// </summary>
		private XmlDocument CreateXmlDocument()
		{
			XmlDocument result = new XmlDocument();
			XmlProcessingInstruction pi = result.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-8\"");
			result.AppendChild(pi);
			return result;
		}
	}
}
