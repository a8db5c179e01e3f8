/*
 * Loads the cash/bank calendar from a stored procedure and prepares it as a tree. LoadData sends
 * the caller's filters plus fixed flags requesting root, week, day and event rows, and fills a
 * DataTable. It then adds Bilans, NodeID and ParentID and fills them in one pass. Parent links
 * come from row order and the Poziom column, so rows must arrive depth-first, each child after its
 * parent.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Optima.Common.DataAccess.KasaBank
{
    /// <summary>
	/// DataProvider dla kalendarza KB
	/// </summary>
	public class KalendarzDataProvider
    {
		/// <summary>
		/// Supplies a company connection on each LoadData call.
		/// </summary>
		IDataContext DataContext;

		public KalendarzDataProvider(IDataContext dataContext)
        {
			this.DataContext = dataContext;
		}

		/// <summary>
		/// kBPlus selects KalendarzKBPlus instead of KalendarzKB. Boolean filters are sent as 1 or
		/// 0.
		/// </summary>
		public DataTable LoadData(bool kBPlus, int rejestrId, DateTime dataOd, DateTime dataDo, bool pominDniBezObr, int operatorId, bool zdarzenia, bool zapisy, 
            bool pominZdarzeniaNiePodlRozl, bool pominZapisyNiePodlRozl, bool blokadaPrac, bool blokadaTylkoWynagr)
        {
			DataTable result = new DataTable();
			using (IDbConnection connection = this.DataContext.CreateCompanyConnection())
            {
				IDbCommand deleteCommand = connection.CreateCommand();

                deleteCommand.CommandType = CommandType.StoredProcedure;
                deleteCommand.CommandText = kBPlus ? "[CDN].[KalendarzKBPlus]" : "[CDN].[KalendarzKB]";

                IDbDataParameter paramRejestrID = deleteCommand.CreateParameter();
                paramRejestrID.ParameterName = "@RejestrID";
                paramRejestrID.Value = rejestrId;
                deleteCommand.Parameters.Add(paramRejestrID);

                IDbDataParameter paramData1 = deleteCommand.CreateParameter();
                paramData1.ParameterName = "@DataOdChar";
                // Dates are sent as yyyy-MM-dd text, so any time-of-day part is dropped.
                paramData1.Value = dataOd.ToString("yyyy-MM-dd");
                deleteCommand.Parameters.Add(paramData1);

                IDbDataParameter paramData2 = deleteCommand.CreateParameter();
                paramData2.ParameterName = "@DataDoChar";
                paramData2.Value = dataDo.ToString("yyyy-MM-dd");
                deleteCommand.Parameters.Add(paramData2);

                IDbDataParameter paramPominDniBezObrotow = deleteCommand.CreateParameter();
                paramPominDniBezObrotow.ParameterName = "@PomijajDniBezObrotow";
                paramPominDniBezObrotow.Value = pominDniBezObr ? 1 : 0;
                deleteCommand.Parameters.Add(paramPominDniBezObrotow);

                IDbDataParameter paramZwracajRoota = deleteCommand.CreateParameter();
                paramZwracajRoota.ParameterName = "@ZwracajRoota";
                // Root, week, day and event rows are always requested. The loop below indexes only
                // the four levels 0 to 3.
                paramZwracajRoota.Value = 1;
                deleteCommand.Parameters.Add(paramZwracajRoota);

                IDbDataParameter paramZwracajTygodnie = deleteCommand.CreateParameter();
                paramZwracajTygodnie.ParameterName = "@ZwracajTygodnie";
                paramZwracajTygodnie.Value = 1;
                deleteCommand.Parameters.Add(paramZwracajTygodnie);

                IDbDataParameter paramZwracajDni = deleteCommand.CreateParameter();
                paramZwracajDni.ParameterName = "@ZwracajDni";
                paramZwracajDni.Value = 1;
                deleteCommand.Parameters.Add(paramZwracajDni);

                IDbDataParameter paramZwracajZdarzenia = deleteCommand.CreateParameter();
                paramZwracajZdarzenia.ParameterName = "@ZwracajZdarzenia";
                paramZwracajZdarzenia.Value = 1;
                deleteCommand.Parameters.Add(paramZwracajZdarzenia);

                IDbDataParameter paramOpeId = deleteCommand.CreateParameter();
                paramOpeId.ParameterName = "@OpeId";
                paramOpeId.Value = operatorId;
                deleteCommand.Parameters.Add(paramOpeId);

                IDbDataParameter paramZdarzenia = deleteCommand.CreateParameter();
                paramZdarzenia.ParameterName = "@Zdarzenia";
                paramZdarzenia.Value = zdarzenia ? 1 : 0;
                deleteCommand.Parameters.Add(paramZdarzenia);

                IDbDataParameter paramZapisy = deleteCommand.CreateParameter();
                paramZapisy.ParameterName = "@Zapisy";
                paramZapisy.Value = zapisy ? 1 : 0;
                deleteCommand.Parameters.Add(paramZapisy);

                IDbDataParameter paramZdarzeniaPomijajNiePodlRozl = deleteCommand.CreateParameter();
                paramZdarzeniaPomijajNiePodlRozl.ParameterName = "@PomijajZdarzeniaNieRozliczac";
                paramZdarzeniaPomijajNiePodlRozl.Value = pominZdarzeniaNiePodlRozl ? 1 : 0;
                deleteCommand.Parameters.Add(paramZdarzeniaPomijajNiePodlRozl);

                IDbDataParameter paramZapisyPomijajNiePodlRozl = deleteCommand.CreateParameter();
                paramZapisyPomijajNiePodlRozl.ParameterName = "@PomijajZapisyNieRozliczac";
                paramZapisyPomijajNiePodlRozl.Value = pominZapisyNiePodlRozl ? 1 : 0;
                deleteCommand.Parameters.Add(paramZapisyPomijajNiePodlRozl);

                IDbDataParameter paramBlokPrac = deleteCommand.CreateParameter();
                paramBlokPrac.ParameterName = "@BlokPrac";
                paramBlokPrac.Value = blokadaPrac ? 1 : 0;
                deleteCommand.Parameters.Add(paramBlokPrac);

                IDbDataParameter paramBlokTylkoWynagr = deleteCommand.CreateParameter();
                paramBlokTylkoWynagr.ParameterName = "@BlokTylkoWynagr";
                paramBlokTylkoWynagr.Value = blokadaTylkoWynagr ? 1 : 0;
                deleteCommand.Parameters.Add(paramBlokTylkoWynagr);

                // The computed columns are added after loading, so they start empty on every row.
                // The using block disposes the connection.
                result.Load(deleteCommand.ExecuteReader(CommandBehavior.CloseConnection));
            }

			result.Columns.Add(new DataColumn("Bilans", typeof(decimal)));
			result.Columns.Add(new DataColumn("NodeID", typeof(int)));
			result.Columns.Add(new DataColumn("ParentID", typeof(int)));
			
			// Ostatnie parenty poszczegolnych poziomow
			int[] LastParents = new int[] { -1, 0, 0, 0 };	//ostatni przodek poziom 0 nie istnieje (korzen), ostatni przodek poziomu 1 to korzen, ostatni przodek poziomu 2 to dzien, ostatni przodek poziomu 3 to transakcja

			for (int i = 0; i < result.Rows.Count; i++)
			{
				DataRow row = result.Rows[i];

				// Bilans is Przychod minus Rozchod. If either is DBNull, Convert.ToDecimal throws
				// InvalidCastException and Bilans stays 0, so 100 and 40 give 60, but 100 and null
				// give 0.
				decimal bilans = 0;
				
				try
				{
					bilans = Convert.ToDecimal(row["Przychod"]) - Convert.ToDecimal(row["Rozchod"]);
				}
				catch (InvalidCastException) {}
				
				row["Bilans"] = bilans;
                
				// Zero or non-numeric amounts are cleared to DBNull so they show blank. This runs
				// after Bilans, so the balance still uses the original values.
				try
				{
					if (Convert.ToDecimal(row["Przychod"]) == decimal.Zero)
						row["Przychod"] = DBNull.Value;
				}
				catch(InvalidCastException)
				{
					row["Przychod"] = DBNull.Value;
				}

				try
				{
					if (Convert.ToDecimal(row["Rozchod"]) == decimal.Zero)
						row["Rozchod"] = DBNull.Value;
				}
				catch (InvalidCastException)
				{
					row["Rozchod"] = DBNull.Value;
				}

				// Uzupelnienie nodeID oraz parent
				row["NodeID"] = i;

				// The cast requires Poziom to come back as a byte. Each row's parent is the last
				// row seen one level up, and the row then becomes the parent for the next level.
				// Levels 0,1,2,3,3,2 get parents -1,0,1,2,2,1.
				byte level = (byte)row["Poziom"];
				row["ParentID"] = LastParents[level];

				// Level 3 rows are leaves, so they never become parents and the four-slot array is
				// never overrun.
				if (level < 3)
					LastParents[level + 1] = i;
			}

			return result;
		}
	}
}
