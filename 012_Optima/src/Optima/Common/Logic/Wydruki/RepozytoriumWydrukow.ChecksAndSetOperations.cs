/*
 * Checks whether an operation on print sets, prints and their attachments is allowed, and then
 * carries out that operation on the configuration database. Each public Sprawdz... method only
 * validates: it returns normally or throws an InvalidOperationException, an ArgumentException or
 * an OptimaMessageException. Each private operation first calls its matching check and then writes
 * through a connection from CreateConfigConnection, usually inside a transaction that is rolled
 * back and rethrown on any failure. An ID of 0 marks an object that has not been saved. The
 * class's supervisorMode field is what lets standard objects be changed. AttachPrintSet and
 * DetachPrintSet accept an existing command, so AddPrintSet and SwitchPrintSetAttachment can run
 * them inside their own transaction.
 */
namespace Optima.Common.Logic.Wydruki
{
  using System;
  using System.ComponentModel;
  using System.Data;
  using System.Data.SqlClient;
  using CDNBase;
  using Optima.Common;
  using Optima.Common.Exceptions;
  using Optima.Common.Logic.Properties;

  /// <summary>
  /// Implementuje interfejs obiektu wykonującego operacje na 
  /// Repozytorium Wydruków
  /// </summary>
  public partial class RepozytoriumWydrukow : IRepozytoriumWydrukow
  {
    #region Metody sprawdzające przesłanki
    /// <summary>
    /// Sprawdza możliwość usunięcia zestawu wydruków
    /// </summary>
    /// <param name="zestaw">Zestaw wydruków</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    /// <exception cref="OptimaMessageExceptionBase"><see cref="OptimaMessageExceptionBase"/></exception>
    public void SprawdzMozliwoscUsunieciaZestawuWydrukow(ZestawWydrukow zestaw)
    {
      // A set with ID 0 has never been stored (or its insert failed and AddPrintSet reset the ID),
      // so there is no row to delete yet.
      if (zestaw.ID == 0)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_usuwać_nie_zapisanych_zestawów_wydruków);

      // Standard sets can be deleted only while the supervisorMode field is set; for anyone else
      // this is a hard stop before any rights are checked.
      if (zestaw.Standardowy && !supervisorMode)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_usuwać_zestawów_wydruków_standardowych);

      // Only regular prints and additional functions need the configuration right; sets of any
      // other kind skip straight to the attached-prints check.
      if ((zestaw.Rodzaj == RodzajWydruku.RegularnyWydruk) ||
          (zestaw.Rodzaj == RodzajWydruku.FunkcjaDodatkowa))
      {
        // mode is passed by reference and holds the rights being requested; HasPermission can hand
        // back a narrower value in the same variable.
        ActionMode mode = ActionMode.Insert | ActionMode.Delete;
        bool eval = OptimaContext.Instance.LoginData.HasPermission(ProcedureId.WydrukKonfig, ref mode);

        // Both Insert and Delete must survive the call; for example, if mode comes back as Insert
        // only, eval is forced to false even when HasPermission returned true.
        if (mode != (ActionMode.Insert | ActionMode.Delete))
          eval = false;

        if (eval == false)
          throw new OptimaMessageException(OptimaMessageId.Brak_uprawnien_do_zestawu_z_przycisku, new MessageParameter("%1", Wydruki_Resources.Formularz_zestawu_wydruków_lub_funkcji_dodatkowych));
      }

      // Counts the print attachment rows that point at this set. If any exist, the set's kind must
      // also pass the print-deletion rights. Passing a null print to
      // SprawdzMozliwoscUsunieciaWydruku skips its object checks, so only its permission part
      // runs.
      if (OptimaContext.Instance.Data.SqlUtils.GetSqlInt(string.Format("SELECT COUNT(*) FROM cdn.WdrPodlaczeniaWydrukow WHERE WdPW_WdZID = {0}", zestaw.ID), true, Array.Empty<SqlParameter>()) > 0)
        SprawdzMozliwoscUsunieciaWydruku(null, zestaw.Rodzaj);
    }

    /// <summary>
    /// Sprawdza możliwość podłączenia zestawu wydruku
    /// </summary>
    /// <param name="zestaw">Zestaw wydruków</param>
    /// <param name="procID">Identyfikator procedury</param>
    /// <param name="kontID">Identyfikator kontekstu</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    /// <exception cref="ArgumentException"><see cref="Exception"/></exception>
    public void SprawdzMozliwoscPodlaczeniaZestawuWydrukow(ZestawWydrukow zestaw, int procID, int kontID)
    {
      // The ID check comes first, so an unsaved set is rejected before its procID and kontID are
      // looked at.
      if (zestaw.ID == 0)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_podłączać_niezapisanych_zestawów_wydruków);

      // procID and kontID must be either both -1 or both other than -1. For example, (5, -1) and
      // (-1, 7) throw, while (-1, -1) and (5, 7) pass.
      if (((procID == -1) && (kontID != -1))
           || ((procID != -1) && (kontID == -1)))
        throw new ArgumentException(Wydruki_Resources.Niepoprawne_parametry_podłączenia_zestawu_wydruków_niezgodność_ProcID_i_KontID, "procID, kontID");

      // Standard sets may be attached only in supervisor mode; this is checked after the argument
      // rule, so bad arguments are reported first.
      if (zestaw.Standardowy && !supervisorMode)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_podłączać_zestawów_wydruków_standardowych);
    }

    /// <summary>
    /// Sprawdza możliwość odłączenia zestawu wydruków
    /// </summary>
    /// <param name="zestaw">Zestaw wydruków</param>
    /// <param name="procID">Identyfikator procedury</param>
    /// <param name="kontID">Identyfikator kontekstu</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    /// <exception cref="ArgumentException"><see cref="Exception"/></exception>
    public void SprawdzMozliwoscOdlaczeniaZestawuWydrukow(ZestawWydrukow zestaw, int procID, int kontID)
    {
      // Detaching uses the same three checks in the same order as attaching, with detach-specific
      // messages apart from the unsaved case.
      if (zestaw.ID == 0)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_podłączać_niezapisanych_zestawów_wydruków);

      // Same both-or-neither -1 rule for the procedure and context pair that identifies the
      // attachment row.
      if (((procID == -1) && (kontID != -1))
           || ((procID != -1) && (kontID == -1)))
        throw new ArgumentException(Wydruki_Resources.Niepoprawne_parametry_odłączenia_zestawu_wydruków_niezgodność_ProcID_i_KontID, "procID, kontID");

      if (zestaw.Standardowy && !supervisorMode)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_odłączać_zestawów_wydruków_standardowych);
    }

    /// <summary>
    /// Sprawdza możliwość przełączenia zestawu wydruków
    /// </summary>
    /// <param name="podlaczenieZestawuWydrukow">Podłączenie zestawu wydruków</param>
    /// <param name="procID">Identyfikator procedury</param>
    /// <param name="kontID">Identyfikator kontekstu</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    /// <exception cref="ArgumentException"><see cref="Exception"/></exception>
    public void SprawdzMozliwoscPrzelaczeniaZestawuWydrukow(PodlaczenieZestawuWydrukow podlaczenieZestawuWydrukow,
                                                            int procID, int kontID)
    {
      // The set reached through the attachment must be saved; here procID and kontID describe the
      // target of the switch, not the current attachment.
      if (podlaczenieZestawuWydrukow.ZestawWydrukow.ID == 0)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_przełączać_niezapisanych_zestawów_wydruków);

      // The target pair follows the same both-or-neither -1 rule as attach and detach.
      if (((procID == -1) && (kontID != -1))
           || ((procID != -1) && (kontID == -1)))
        throw new ArgumentException(Wydruki_Resources.Niepoprawne_parametry_punktu_docelowego_przełączenia_zestawu_wydruków_niezgodność_ProcID_i_KontID, "procID, kontID");

      if (podlaczenieZestawuWydrukow.ZestawWydrukow.Standardowy && !supervisorMode)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_przełączać_zestawów_wydruków_standardowych);
    }

    /// <summary>
    /// Sprawdza możliwość podniesienia/obniżenia zestawu wydruków
    /// </summary>
    /// <param name="podlaczenieZestawuWydrukow">Podłączenie zestawu wydruków</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    public void SprawdzMozliwoscPodniesieniaObnizeniaZestawuWydrukow(PodlaczenieZestawuWydrukow podlaczenieZestawuWydrukow)
    {
      // Moving an attachment up or down takes no target, so only the saved state and the standard
      // lock are checked.
      if (podlaczenieZestawuWydrukow.ZestawWydrukow.ID == 0)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_podnosić_lub_obniżać_niezapisanych_zestawów_wydruków);

      if (podlaczenieZestawuWydrukow.ZestawWydrukow.Standardowy && !supervisorMode)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_podnosić_lub_obniżać_zestawów_wydruków_standardowych);
    }

    /// <summary>
    /// Sprawdza możliwość dodania wydruku
    /// </summary>
    /// <param name="wydruk">Wydruk</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    public void SprawdzMozliwoscDodaniaWydruku(Wydruk wydruk)
    {
      // This check is reversed compared with the others: a print can be added only while its ID is
      // still 0.
      if (wydruk.ID != 0)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_dodawać_zapisanych_wydruków);

      // Only the supervisor can add standard prints.
      if (wydruk.Standardowy && !supervisorMode)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_dodawać_wydruków_standardowych);
    }

    /// <summary>
    /// Sprawdza możliwość zmiany wydruku
    /// </summary>
    /// <param name="wydruk">Wydruk</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    public void SprawdzMozliwoscZmianyWydruku(Wydruk wydruk)
    {
      // Changing a print needs only a saved print; standard prints are not blocked by this method.
      if (wydruk.ID == 0)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_zmieniać_nie_zapisanych_wydruków);
    }

    /// <summary>
    /// Sprawdza możliwość usunięcia wydruku
    /// </summary>    
    /// <param name="wydruk">Wydruk</param>
    /// <param name="rodzajWydruku">Sprawdzany rodzaj wydruku</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    /// <exception cref="OptimaMessageExceptionBase"><see cref="OptimaMessageExceptionBase"/></exception>
    public void SprawdzMozliwoscUsunieciaWydruku(Wydruk wydruk, RodzajWydruku rodzajWydruku = RodzajWydruku.RegularnyWydruk)
    {
      // A null print skips the saved and standard checks, and the rodzajWydruku argument alone
      // decides the permission check. This is the form SprawdzMozliwoscUsunieciaZestawuWydrukow
      // uses.
      if (wydruk != null)
      {
        if (wydruk.ID == 0)
          throw new InvalidOperationException(Wydruki_Resources.Nie_można_usuwać_nie_zapisanych_wydruków);

        if (wydruk.Standardowy && !supervisorMode)
          throw new InvalidOperationException(Wydruki_Resources.Nie_można_usuwać_wydruków_standardowych);

        // For a real print, its own kind replaces the argument, so the default RegularnyWydruk
        // only matters when the print is null.
        rodzajWydruku = wydruk.Rodzaj;
      }

      if ((rodzajWydruku == RodzajWydruku.RegularnyWydruk) ||
          (rodzajWydruku == RodzajWydruku.FunkcjaDodatkowa))
      {
        ActionMode mode = ActionMode.Insert | ActionMode.Delete;
        // Regular prints are checked against WydrukDef and additional functions against
        // WydrukFunkcjaDodatkowaDef; the message then names the matching definition form.
        bool eval = OptimaContext.Instance.LoginData.HasPermission((rodzajWydruku == RodzajWydruku.RegularnyWydruk) ?
                                                                    ProcedureId.WydrukDef : ProcedureId.WydrukFunkcjaDodatkowaDef, ref mode);

        // As with sets, the right counts only if both Insert and Delete are still granted after
        // the call.
        if (mode != (ActionMode.Insert | ActionMode.Delete))
          eval = false;

        if (eval == false)
          throw new OptimaMessageException(OptimaMessageId.Brak_uprawnien_do_zestawu_z_przycisku, new MessageParameter("%1",
                                          (rodzajWydruku == RodzajWydruku.RegularnyWydruk) ? Wydruki_Resources.Formularz_definicji_wydruku :
                                                                                             Wydruki_Resources.Formularz_definicji_funkcji_dodatkowej));
      }
    }

    /// <summary>
    /// Sprawdza możliwość podłączenia wydruku
    /// </summary>
    /// <param name="wydruk">Wydruk</param>
    /// <param name="zestaw">Zestaw wydruków</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    public void SprawdzMozliwoscPodlaczeniaWydruku(Wydruk wydruk, ZestawWydrukow zestaw)
    {
      // Both sides must be saved, because the attachment refers to the two IDs.
      if (wydruk.ID == 0)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_podłączać_niezapisanych_wydruków);

      if (zestaw.ID == 0)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_podłączać_wydruków_do_niezapisanych_zestawów);

      // The supervisor bypasses the standard lock on the print here, but the flag-matching rule
      // below still applies.
      if (wydruk.Standardowy && !supervisorMode)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_podłączać_wydruków_standardowych);

      // Standard prints go only into standard sets, and non-standard prints only into non-standard
      // sets. For example, in supervisor mode a standard print passes the line above but still
      // fails here against a non-standard set.
      if (wydruk.Standardowy != zestaw.Standardowy)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_podłączać_wydruków_standardowych_do_zestawów_niestandardowych_i_odwrotnie);
    }

    /// <summary>
    /// Sprawdza możliwość odłączenia wydruku
    /// </summary>
    /// <param name="wydruk">Wydruk</param>
    /// <param name="zestaw">Zestaw wydruków</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    public void SprawdzMozliwoscOdlaczeniaWydruku(Wydruk wydruk, ZestawWydrukow zestaw)
    {
      // Only the print is examined when detaching; the set's saved state and flag are not checked.
      if (wydruk.ID == 0)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_odłączać_niezapisanych_wydruków);

      if (wydruk.Standardowy && !supervisorMode)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_odłączać_wydruków_standardowych);
    }

    /// <summary>
    /// Sprawdza możliwość przełączenia wydruku
    /// </summary>
    /// <param name="podlaczenieWydruku">Podłączenie wydruku</param>
    /// <param name="zestaw">Zestaw wydruków</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    public void SprawdzMozliwoscPrzelaczeniaWydruku(PodlaczenieWydruku podlaczenieWydruku, ZestawWydrukow zestaw)
    {
      // The print inside the existing attachment and the target set must both be saved.
      if (podlaczenieWydruku.Wydruk.ID == 0)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_przełączać_niezapisanych_wydruków);

      if (zestaw.ID == 0)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_przełączać_wydruków_do_niezapisanych_zestawów);


      if (podlaczenieWydruku.Wydruk.Standardowy && !supervisorMode)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_przełączać_wydruków_standardowych);

      // Same flag-matching rule as attaching, applied to the target set.
      if (podlaczenieWydruku.Wydruk.Standardowy != zestaw.Standardowy)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_przełączać_wydruków_standardowych_do_zestawów_niestandardowych_i_odwrotnie);
    }

    /// <summary>
    /// Sprawdza możliwość podniesienia/obniżenia wydruku
    /// </summary>
    /// <param name="podlaczenieWydruku">Podłączenie wydruku</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    public void SprawdzMozliwoscPodniesieniaObnizeniaWydruku(PodlaczenieWydruku podlaczenieWydruku)
    {
      // Reordering a print needs only a saved print and, for a standard one, supervisor mode.
      if (podlaczenieWydruku.Wydruk.ID == 0)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_podnosić_lub_obniżać_niezapisanych_wydruków);

      if (podlaczenieWydruku.Wydruk.Standardowy && !supervisorMode)
        throw new InvalidOperationException(Wydruki_Resources.Nie_można_podnosić_lub_obniżać_wydruków_standardowych);
    }

    #endregion Metody sprawdzające przesłanki

    #region Operacje na Zestawach
    /// <summary>
    /// Dodaje zestaw wydruków
    /// </summary>
    /// <param name="zestaw">Zestaw wydruków</param>
    /// <param name="procID">Identyfikator procedury</param>
    /// <param name="kontID">Identyfikator kontekstu</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    /// <exception cref="OptimaMessageExceptionBase"><see cref="OptimaMessageExceptionBase"/></exception>
    /// <exception cref="ArgumentException"><see cref="Exception"/></exception>
    private void AddPrintSet(ZestawWydrukow zestaw, int procID, int kontID)
    {
      // The check runs before any connection is opened, so a rejected set leaves the database
      // untouched.
      SprawdzMozliwoscDodaniaZestawuWydrukow(zestaw);

      using (var connection = OptimaContext.Instance.Data.CreateConfigConnection())
      {
        IDbTransaction transaction = null;

        try
        {
          // Inserting the set and the optional attachment share this transaction, so either both
          // are stored or neither is.
          transaction = connection.BeginTransaction();

          IDbCommand command = connection.CreateCommand();
          command.Transaction = transaction;

          command.CommandType = CommandType.StoredProcedure;
          command.CommandText = "[CDN].[ZestawWydrukow_Dodaj]";

          // @Zestaw_ID is an output parameter; the stored procedure fills it with the new set's
          // ID, and -1 is only its value going in.
          IDbDataParameter paramZestaw_ID = command.CreateParameter();
          paramZestaw_ID.ParameterName = "@Zestaw_ID";
          paramZestaw_ID.Value = -1;

          paramZestaw_ID.Direction = ParameterDirection.Output;
          command.Parameters.Add(paramZestaw_ID);

          // Edycja is cleared before the parameters are built, so @Zestaw_Edycja is sent empty for
          // a new set.
          zestaw.Edycja = string.Empty;
          // true selects the add variant: creator fields are included, while ID, TS_Mod and
          // SupervisorMode are left out.
          AddPrintSetParameters(zestaw, command, true);

          command.ExecuteScalar();

          // The new ID is read from the output parameter after execution. AttachPrintSet needs it,
          // because it writes zestaw.ID into the attachment row.
          zestaw.ID = Convert.ToInt32(paramZestaw_ID.Value);
          // The command is switched to text because AttachPrintSet reuses it for plain SQL inside
          // the same transaction. With procID -1, no attachment is made.
          command.CommandType = CommandType.Text;

          // jeżeli wykonywane jest dodanie od ręki (podłączenie), to wykonujemy operację podłączenia
          if (procID != -1)
            AttachPrintSet(zestaw, procID, kontID, command);

          // The commit happens only after the insert and any attachment have both succeeded.
          transaction.Commit();
        }
        catch (Exception)
        {
          // w przypadku niepowodzenia w wyżej wymienionych operacjach, resetujemy ID zestawu wydruków
          // oraz wycofujemy zmiany
          zestaw.ID = 0;
          // Errors from the rollback itself are swallowed, so the exception that caused the
          // failure is the one rethrown.
          try
          {
            if (transaction != null)
            {
              transaction.Rollback();
            }
          }
          catch (Exception)
          {
          }
          // A bare throw keeps the original exception and its stack trace for the caller.
          throw;
        }
        finally
        {
          connection.Close();
        }
      }
    }

    /// <summary>
    /// Zmienia zestaw wydruków
    /// </summary>
    /// <param name="zestaw">Zestaw wydruków</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    /// <exception cref="OptimaMessageExceptionBase"><see cref="OptimaMessageExceptionBase"/></exception>
    private void UpdatePrintSet(ZestawWydrukow zestaw)
    {
      // The change check runs first; a failure there skips the release logic below entirely.
      SprawdzMozliwoscZmianyZestawuWydrukow(zestaw);
      // specialError records that the stored procedure returned a status other than 1.
      bool specialError = false;

      bool mbWarunekZestawZwolnionyAdmin = false;
      string comment = "";

      // A false result from ZwolnijEdycjeZestawu raises the flag that blocks the update for
      // non-admins and leads to the exception at the end.
      if (ZwolnijEdycjeZestawu(zestaw, out comment) == false)
        mbWarunekZestawZwolnionyAdmin = true;

      // The update runs when the flag is clear or the operator is an admin. For an admin with the
      // flag set, the update is made and the exception below is still thrown afterwards.
      if ((mbWarunekZestawZwolnionyAdmin == false) || OptimaContext.Instance.LoginData.IsAdmin)
      {
        using (var connection = OptimaContext.Instance.Data.CreateConfigConnection())
        {
          IDbTransaction transaction = null;

          try
          {
            transaction = connection.BeginTransaction();

            IDbCommand command = connection.CreateCommand();
            command.Transaction = transaction;

            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "[CDN].[ZestawWydrukow_Zmien]";

            // As on add, Edycja is emptied before it is copied into @Zestaw_Edycja.
            zestaw.Edycja = string.Empty;
            // false selects the update variant: @Zestaw_ID picks the row, and TS_Mod and
            // SupervisorMode are passed, while the creator fields are omitted.
            AddPrintSetParameters(zestaw, command, false);

            // @res carries the procedure's status; only 1 is treated as success.
            IDbDataParameter paramRes = command.CreateParameter();
            paramRes.ParameterName = "@res";
            paramRes.Value = -1;
            paramRes.Direction = ParameterDirection.Output;
            command.Parameters.Add(paramRes);

            // @errorText is an output string of size 20, so at most 20 characters are received
            // from the procedure.
            IDbDataParameter paramErrorText = command.CreateParameter();
            paramErrorText.ParameterName = "@errorText";
            paramErrorText.Value = "";
            paramErrorText.DbType = DbType.String;
            paramErrorText.Size = 20;
            paramErrorText.Direction = ParameterDirection.Output;
            command.Parameters.Add(paramErrorText);

            command.ExecuteScalar();

            // A status other than 1 is handled without an exception: the transaction is rolled
            // back here, and the error is raised only after the second release call below.
            if (Convert.ToInt32(paramRes.Value) != 1)
            {
              specialError = true;
              comment = paramErrorText.Value.ToString();
              transaction.Rollback();
              connection.Close();
            }
            else
            {
              // On success, the command is reset to text and the transaction is committed.
              command.CommandType = CommandType.Text;
              transaction.Commit();
            }
          }
          catch (Exception)
          {
            // The rollback is attempted only if BeginTransaction succeeded; failures of the
            // rollback are ignored so the original error is rethrown.
            if (transaction != null)
            {
              // w przypadku niepowodzenia wycofujemy zmiany
              try
              {
                transaction.Rollback();
              }
              catch (Exception)
              {
              }
            }
            throw;
          }
          finally
          {
            connection.Close();
          }
        }
      }

      // ZwolnijEdycjeZestawu is called again whether the update ran, failed in the procedure, or
      // was skipped. Its out value replaces comment, and the messages below carry that value.
      ZwolnijEdycjeZestawu(zestaw, out comment);

      // A procedure failure is reported first; otherwise the flag from the first release call is
      // reported, even when an admin's update went through.
      if (specialError)
        throw new OptimaMessageException(OptimaMessageId.Plusy_nie_rozliczone, new MessageParameter("Operator", comment));
      if (mbWarunekZestawZwolnionyAdmin)
        throw new OptimaMessageException(OptimaMessageId.Plusy_nie_rozliczone, new MessageParameter("Operator", comment));
    }

    /// <summary>
    /// Wstawia do komendy parametry zestawu wydruków
    /// </summary>
    /// <param name="zestaw">Zestaw wydruków</param>
    /// <param name="command">Polecenie SQL</param>
    /// <param name="dodanie">Dodanie</param>
    private void AddPrintSetParameters(ZestawWydrukow zestaw, IDbCommand command, bool dodanie)
    {
      // The parameter names must match those of the [CDN].[ZestawWydrukow_Dodaj] and
      // [CDN].[ZestawWydrukow_Zmien] procedures; dodanie decides which identity and audit fields
      // are added.
      IDbDataParameter param;

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_Standardowy";
      // The standard flag is passed through BoolToSqlFlag, the same conversion this class uses for
      // the flag in its SQL text.
      param.Value = BoolToSqlFlag(zestaw.Standardowy);
      command.Parameters.Add(param);

      // Update-only fields: the row ID, the set's TS_Mod value and the class's supervisorMode
      // flag.
      if (dodanie == false)
      {
        param = command.CreateParameter();
        param.ParameterName = "@Zestaw_ID";
        param.Value = zestaw.ID;
        command.Parameters.Add(param);

        param = command.CreateParameter();
        param.ParameterName = "@Zestaw_TS_Mod";
        param.Value = zestaw.TS_Mod;
        command.Parameters.Add(param);

        param = command.CreateParameter();
        param.ParameterName = "@SupervisorMode";
        param.Value = BoolToSqlFlag(supervisorMode);
        command.Parameters.Add(param);
      }

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_Nazwa";
      param.Value = zestaw.Nazwa;
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_Rodzaj";
      param.Value = zestaw.Rodzaj;
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_Warunek";
      param.Value = zestaw.WarunekPodstawowy;
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_WarunekAuto";
      param.Value = zestaw.WarunekAuto;
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_KopiaEl";
      param.Value = zestaw.KopiaEl;
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_KopiaElGdzie";
      param.Value = zestaw.KopiaElGdzie;
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_PodpisCyfrowy";
      param.Value = zestaw.PodpisCyfrowy;
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_Opis";
      param.Value = zestaw.Opis;
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_Wersja";
      param.Value = zestaw.Wersja;
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_Autor";
      param.Value = zestaw.Autor;
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_Haslo";
      param.Value = zestaw.Haslo;
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_Haslo_chk";
      param.Value = zestaw.Haslo_Chk;
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_Edycja";
      param.Value = zestaw.Edycja;
      command.Parameters.Add(param);

      // Add-only fields: the creator data is taken from the set object as it stands.
      if (dodanie)
      {
        param = command.CreateParameter();
        param.ParameterName = "@Zestaw_OpeZalId";
        param.Value = zestaw.OpeZalID;
        command.Parameters.Add(param);

        param = command.CreateParameter();
        param.ParameterName = "@Zestaw_OpeZalKod";
        param.Value = zestaw.OpeZalKod;
        command.Parameters.Add(param);

        param = command.CreateParameter();
        param.ParameterName = "@Zestaw_OpeZalNazwisko";
        param.Value = zestaw.OpeZalNazwisko;
        command.Parameters.Add(param);
      }

      // The modifier fields always come from the current login, not from the set, so each add or
      // update records the operator who runs it.
      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_OpeModId";
      param.Value = OptimaContext.Instance.LoginData.OperatorId;
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_OpeModKod";
      // OperatorParam is cast to IParametryOperatora to read the operator's Akronim and Nazwisko.
      param.Value = ((IParametryOperatora)OptimaContext.Instance.LoginData.Login.OperatorParam).Akronim;
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.ParameterName = "@Zestaw_OpeModNazwisko";
      param.Value = ((IParametryOperatora)OptimaContext.Instance.LoginData.Login.OperatorParam).Nazwisko;
      command.Parameters.Add(param);
    }

    /// <summary>
    /// Wykonuje operację podłączenia zestawu wydruków
    /// </summary>
    /// <param name="zestaw">Zestaw wydruków</param>
    /// <param name="procID">Identyfikator procedury</param>
    /// <param name="kontID">Identyfikator kontekstu</param>
    /// <param name="command">Polecenie SQL</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    /// <exception cref="ArgumentException"><see cref="Exception"/></exception>
    private void AttachPrintSet(ZestawWydrukow zestaw, int procID, int kontID, IDbCommand command)
    {
      // The attach check runs even inside AddPrintSet, so a failure here makes AddPrintSet roll
      // back the newly inserted set as well.
      SprawdzMozliwoscPodlaczeniaZestawuWydrukow(zestaw, procID, kontID);

      IDbConnection connection = null;
      IDbCommand tempCommand = null;

      // Without a command, the method owns its connection, transaction, commit and close. With a
      // command, it uses that command's connection and transaction and leaves all of those to the
      // caller.
      if (command == null)
        connection = OptimaContext.Instance.Data.CreateConfigConnection();
      else
        connection = command.Connection;

      IDbTransaction transaction = null;

      try
      {
        if (command == null)
        {
          transaction = connection.BeginTransaction();

          tempCommand = connection.CreateCommand();
          tempCommand.Transaction = transaction;
        }
        else
          tempCommand = command;

        // Ustawienie odpowiedniego LP
        int command_minimalneLP = 0;

        // The next Lp is the highest Lp among rows with the same flag, ProcID and KontID, plus
        // one; IsNull turns an empty group into 0. For example, Lps 1, 2 and 5 give 6, and no rows
        // give 1.
        tempCommand.CommandText = "SELECT IsNull(MAX(WdPZ_Lp), 0) FROM cdn.WdrPodlaczeniaZestawow WHERE WdPZ_Standardowy = " + BoolToSqlFlag(zestaw.Standardowy) + " AND WdPZ_ProcID = " + procID.ToString() + " AND WdPZ_KontID = " + kontID.ToString();
        command_minimalneLP = (int)tempCommand.ExecuteScalar();
        command_minimalneLP++;

        // The new row goes to the end of the group's order, with an empty condition and an empty
        // Edycja.
        tempCommand.CommandText = "INSERT INTO cdn.WdrPodlaczeniaZestawow (WdPZ_Standardowy, WdPZ_ProcID, WdPZ_KontID, WdPZ_WdZID, WdPZ_Warunek, WdPZ_Lp, WdPZ_Edycja) VALUES (" + BoolToSqlFlag(zestaw.Standardowy) + ", " + procID.ToString() + ", " + kontID.ToString() + ", " + zestaw.ID.ToString() + ", '', " + command_minimalneLP.ToString() + ", '')";
        tempCommand.ExecuteScalar();

        // Only a transaction opened here is committed; a caller's transaction stays open.
        if (command == null)
          transaction.Commit();
      }
      catch (Exception)
      {
        try
        {
          // Rollback is limited to the method's own transaction; with a passed command, the
          // rethrown exception leaves rollback to the caller.
          if ((command == null) && (transaction != null))
          {
            transaction.Rollback();
          }
        }
        catch (Exception)
        {
        }
        throw;
      }
      finally
      {
        // A connection that came from the caller's command is left open.
        if (command == null)
        {
          connection.Close();
        }
      }
    }

    /// <summary>
    /// Wykonuje operację odłączenia zestawu wydruków
    /// </summary>
    /// <param name="zestaw">Zestaw wydruków</param>
    /// <param name="procID">Identyfikator procedury</param>
    /// <param name="kontID">Identyfikator kontekstu</param>
    /// <param name="command">Polecenie SQL</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    /// <exception cref="ArgumentException"><see cref="Exception"/></exception>
    private void DetachPrintSet(ZestawWydrukow zestaw, int procID, int kontID, IDbCommand command)
    {
      // The detach check runs before any connection is used.
      SprawdzMozliwoscOdlaczeniaZestawuWydrukow(zestaw, procID, kontID);

      IDbConnection connection = null;
      IDbCommand tempCommand = null;

      // This follows the same ownership rule as AttachPrintSet. Without a passed command, no
      // explicit transaction is started, and the single delete runs on its own.
      if (command == null)
        connection = OptimaContext.Instance.Data.CreateConfigConnection();
      else
        connection = command.Connection;

      if (command == null)
        tempCommand = connection.CreateCommand();
      else
        tempCommand = command;

      // Only the row matching the flag, the pair and the set ID is removed. The other rows keep
      // their Lp values, so gaps can remain; later attaches still append after the maximum.
      tempCommand.CommandText = "DELETE FROM cdn.WdrPodlaczeniaZestawow WHERE WdPZ_Standardowy = " + BoolToSqlFlag(zestaw.Standardowy) + " AND WdPZ_ProcID = " + procID.ToString() + " AND WdPZ_KontID = " + kontID.ToString() + " AND WdPZ_WdZID = " + zestaw.ID.ToString();
      tempCommand.ExecuteScalar();

      if (command == null)
        connection.Close();
    }

    /// <summary>
    /// Wykonuje operację przełączenia zestawu wydruków
    /// </summary>
    /// <param name="podlaczenieZestawuWydrukow">Podłączenie zestawu wydruków</param>
    /// <param name="procID">Identyfikator procedury</param>
    /// <param name="kontID">Identyfikator kontekstu</param>
    /// <returns>Podłączenie zestawu wydruków</returns>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    /// <exception cref="ArgumentException"><see cref="Exception"/></exception>
    private PodlaczenieZestawuWydrukow SwitchPrintSetAttachment(PodlaczenieZestawuWydrukow podlaczenieZestawuWydrukow, int procID, int kontID)
    {
      // The target pair is validated before anything is read from the attachment.
      SprawdzMozliwoscPrzelaczeniaZestawuWydrukow(podlaczenieZestawuWydrukow, procID, kontID);

      ZestawWydrukow zestaw = podlaczenieZestawuWydrukow.ZestawWydrukow;
      // The old pair is saved before the object is modified, because DetachPrintSet needs it to
      // find the row to delete.
      int oldProcID = podlaczenieZestawuWydrukow.ProcID;
      int oldKontID = podlaczenieZestawuWydrukow.KontID;

      IDbConnection connection = null;
      IDbCommand command = null;

      connection = OptimaContext.Instance.Data.CreateConfigConnection();
      IDbTransaction transaction = null;

      try
      {
        // Detach and attach run in one transaction, so if the attach fails the rollback restores
        // the old attachment row.
        transaction = connection.BeginTransaction();

        command = connection.CreateCommand();
        command.Transaction = transaction;

        DetachPrintSet(zestaw, oldProcID, oldKontID, command);
        // In the new group, the set receives Lp = maximum + 1 and an empty condition, because
        // AttachPrintSet inserts ''.
        AttachPrintSet(zestaw, procID, kontID, command);

        // The object is given the new pair only after both statements succeeded.
        podlaczenieZestawuWydrukow.ProcID = procID;
        podlaczenieZestawuWydrukow.KontID = kontID;

        transaction.Commit();
      }
      catch (Exception)
      {
        try
        {
          if (transaction != null)
          {
            transaction.Rollback();
          }
        }
        catch (Exception)
        {
        }
        throw;
      }
      finally
      {
        connection.Close();
      }

      // The returned object is the same instance that was passed in, changed in place.
      return podlaczenieZestawuWydrukow;
    }

    /// <summary>
    /// Wykonuje operację podniesienia/obniżenia zestawu wydruków
    /// </summary>
    /// <param name="podlaczenieZestawuWydrukow">Podłączenie zestawu wydruków</param>
    /// <param name="znak">Znak (+/-)</param>
    /// <returns>Prawda/Fałsz</returns>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    [Localizable(false)]
    private bool MoveAttachmentPriority(PodlaczenieZestawuWydrukow podlaczenieZestawuWydrukow, int znak)
    {
      // The result is true only when a neighbour was found and the two Lp values were swapped.
      bool result = false;

      SprawdzMozliwoscPodniesieniaObnizeniaZestawuWydrukow(podlaczenieZestawuWydrukow);

      int id = podlaczenieZestawuWydrukow.ZestawWydrukow.ID;
      // The attachment's Lp is read once from the object; this method does not write the new value
      // back to it.
      int lp = podlaczenieZestawuWydrukow.Lp;
      string sLp = null, sLpOrderby = null;
      using (var connection = OptimaContext.Instance.Data.CreateConfigConnection())
      {
        IDbTransaction transaction = null;

        try
        {
          transaction = connection.BeginTransaction();

          IDbCommand command = connection.CreateCommand();
          command.Transaction = transaction;

          // The ProcID and KontID filter, together with the flag, limits every statement to the
          // attachment's own group.
          string procAndKont = " AND WdPZ_ProcID = " + podlaczenieZestawuWydrukow.ProcID.ToString() + " AND WdPZ_KontID = " + podlaczenieZestawuWydrukow.KontID.ToString();

          // A positive znak moves the set up by searching for the nearest smaller Lp in descending
          // order; otherwise it searches for the nearest larger Lp in ascending order. For
          // example, with Lps 1, 3 and 4 and the set at 3, up finds 1 and down finds 4.
          if (znak > 0)
          {
            sLp = "<";
            sLpOrderby = " DESC";
          }
          else
          {
            sLp = ">";
            sLpOrderby = "";
          }

          // TOP 1 with that ordering returns just the adjacent row; ID and Lp are aliased so the
          // reader can access them by those names.
          command.CommandText = "SELECT TOP 1 ID = IsNull(WdPZ_WdZID, 0), Lp = IsNull(WdPZ_Lp, 0) FROM cdn.WdrPodlaczeniaZestawow WHERE WdPZ_Standardowy = " + BoolToSqlFlag(podlaczenieZestawuWydrukow.Standardowy) + procAndKont + " AND WdPZ_Lp " + sLp + " " + podlaczenieZestawuWydrukow.Lp.ToString() + " ORDER BY Lp" + sLpOrderby;
          var reader = command.ExecuteReader();

          // If no row is found, the set is already first or last. Nothing changes and false is
          // returned, although the empty transaction is still committed.
          if (reader.Read())
          {
            int delta = Convert.ToInt32(reader["ID"]);
            int deltaLp = Convert.ToInt32(reader["Lp"]);
            // The reader is closed before the updates, because the same connection must run
            // further commands.
            reader.Close();

            // The swap takes three steps through a temporary -1, so two rows never hold the same
            // Lp between statements. For example, with this set at 3 and the neighbour at 1: the
            // neighbour goes to -1, this set to 1, and the neighbour to 3.
            command.CommandText = "UPDATE cdn.WdrPodlaczeniaZestawow SET WdPZ_Lp = -1 WHERE WdPZ_Standardowy = " + BoolToSqlFlag(podlaczenieZestawuWydrukow.Standardowy) + " AND WdPZ_WdZID = " + delta.ToString() + procAndKont;
            command.ExecuteScalar();

            command.CommandText = "UPDATE cdn.WdrPodlaczeniaZestawow SET WdPZ_Lp = " + deltaLp.ToString() + " WHERE WdPZ_Standardowy = " + BoolToSqlFlag(podlaczenieZestawuWydrukow.Standardowy) + " AND WdPZ_WdZID = " + id.ToString() + procAndKont;
            command.ExecuteScalar();

            command.CommandText = "UPDATE cdn.WdrPodlaczeniaZestawow SET WdPZ_Lp = " + lp.ToString() + " WHERE WdPZ_Standardowy = " + BoolToSqlFlag(podlaczenieZestawuWydrukow.Standardowy) + " AND WdPZ_WdZID = " + delta.ToString() + procAndKont;
            command.ExecuteScalar();

            result = true;
          }
          else
          {
            reader.Close();
          }

          transaction.Commit();
        }
        catch (Exception)
        {
          try
          {
            if (transaction != null)
            {
              transaction.Rollback();
            }
          }
          catch (Exception)
          {
          }
          throw;
        }
        finally
        {
          connection.Close();
        }
      }

      return result;
    }

    /// <summary>
    /// Wykonuje operację usunięcia zestawu wydruków
    /// </summary>
    /// <param name="zestaw">Zestaw wydruków</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    /// <exception cref="OptimaMessageExceptionBase"><see cref="OptimaMessageExceptionBase"/></exception>
    private void DeletePrintSet(ZestawWydrukow zestaw)
    {
      // If prints are attached to the set, this check also requires the rights to delete prints of
      // the set's kind.
      SprawdzMozliwoscUsunieciaZestawuWydrukow(zestaw);

      using (var connection = OptimaContext.Instance.Data.CreateConfigConnection())
      {
        IDbTransaction transaction = null;

        try
        {
          transaction = connection.BeginTransaction();

          IDbCommand command = connection.CreateCommand();
          command.Transaction = transaction;

          // The set's row is matched by both the standard flag and the ID.
          command.CommandText = "DELETE FROM cdn.WdrZestawy WHERE WdZ_Standardowy = " + BoolToSqlFlag(zestaw.Standardowy) + " AND WdZ_ID = " + zestaw.ID.ToString();
          command.ExecuteScalar();

          transaction.Commit();
        }
        catch (Exception)
        {
          try
          {
            if (transaction != null)
            {
              transaction.Rollback();
            }
          }
          catch (Exception)
          {
          }
          throw;
        }
        finally
        {
          connection.Close();
        }

        zestaw = null;
      }
    }

    /// <summary>
    /// Zmienia warunek zestawu wydruków
    /// </summary>
    /// <param name="podlaczenieZestawu">Podłączenie zestawu wydruków</param>
    /// <param name="warunekSkladnikowy">Warunek</param>
    private void UpdateAttachmentCondition(PodlaczenieZestawuWydrukow podlaczenieZestawu, string warunekSkladnikowy)
    {
      // This follows the same release-and-admin-override pattern as UpdatePrintSet, using
      // ZwolnijEdycjeWarunkuZestawu.
      bool mbZestawZwolniony2 = false;
      string comment = "";

      if (ZwolnijEdycjeWarunkuZestawu(podlaczenieZestawu, out comment) == false)
        mbZestawZwolniony2 = true;

      // An admin updates even when the flag is set, and still receives the exception at the end.
      if ((mbZestawZwolniony2 == false) || OptimaContext.Instance.LoginData.IsAdmin)
      {
        IDbConnection connection = null;
        IDbCommand command = null;
        connection = OptimaContext.Instance.Data.CreateConfigConnection();
        using (connection)
        {
          command = connection.CreateCommand();

          IDbDataParameter paramWarunek = command.CreateParameter();
          paramWarunek.ParameterName = "@Warunek";
          paramWarunek.Value = warunekSkladnikowy ?? string.Empty;
          command.Parameters.Add(paramWarunek);

          // The row is identified by the flag, the procedure and context pair, and the set ID; the
          // single statement runs without an explicit transaction.
          command.CommandText = "UPDATE cdn.WdrPodlaczeniaZestawow SET WdPZ_Warunek = @Warunek WHERE WdPZ_Standardowy = " + BoolToSqlFlag(podlaczenieZestawu.Standardowy) + " AND WdPZ_ProcID = " + podlaczenieZestawu.ProcID.ToString() + " AND WdPZ_KontID = " + podlaczenieZestawu.KontID.ToString() + " AND WdPZ_WdZID = " + podlaczenieZestawu.ZestawWydrukow.ID.ToString();
          command.ExecuteScalar();

          podlaczenieZestawu.Warunek = warunekSkladnikowy;
        }
      }

      // The flag from the release call always ends in this message, whether or not an admin's
      // update was made.
      if (mbZestawZwolniony2)
        throw new OptimaMessageException(OptimaMessageId.Plusy_nie_rozliczone, new MessageParameter("Operator", comment));
    }

    /// <summary>
    /// Zmienia zakaz do zestawu wydruków
    /// </summary>
    /// <param name="zestaw">Zestaw wydruków</param>
    /// <param name="operatorID">Identyfikator operatora</param>
    [Localizable(false)]
    private void ToggleOperatorRestriction(ZestawWydrukow zestaw, int operatorID)
    {
      // Each call flips the restriction. An existing row for this set, flag and operator is
      // deleted, and a missing one is inserted, so calling twice restores the starting state.
      using (var connection = OptimaContext.Instance.Data.CreateConfigConnection())
      {
        IDbCommand command = connection.CreateCommand();
        try
        {
          // The same filter drives both the existence test and the delete, and the whole IF/ELSE
          // runs as one batch on the server.
          string where = "WdZZ_Standardowy = " + BoolToSqlFlag(zestaw.Standardowy) + " AND WdZZ_WdZID = " + zestaw.ID.ToString() + " AND WdZZ_OpeID = " + operatorID.ToString();
          command.CommandText = "IF EXISTS (SELECT * FROM cdn.WdrZakazyDoZestawow WHERE " + where + ") " +
                                " DELETE cdn.WdrZakazyDoZestawow WHERE " + where +
                                " ELSE " +
                                "  INSERT INTO cdn.WdrZakazyDoZestawow (WdZZ_Standardowy, WdZZ_WdZID, WdZZ_OpeID) " +
                                "  VALUES (" + BoolToSqlFlag(zestaw.Standardowy) + ", " + zestaw.ID.ToString() + ", " + operatorID.ToString() + ")";
          command.ExecuteScalar();
        }
        finally
        {
          connection.Close();
        }
      }
    }
    #endregion Operacje na Zestawach

    #region Operacje na Wydrukach
    /// <summary>
    /// Dodaje wydruk
    /// </summary>
    /// <param name="wydruk">Wydruk</param>
    /// <param name="zestaw">Zestaw wydruków</param>
    /// <exception cref="InvalidOperationException"><see cref="Exception"/></exception>
    /// <exception cref="OptimaMessageExceptionBase"><see cref="OptimaMessageExceptionBase"/></exception>
    private void AddPrint(Wydruk wydruk, ZestawWydrukow zestaw)
    {
      // Adding requires an unsaved print and, for a standard print, supervisor mode.
      SprawdzMozliwoscDodaniaWydruku(wydruk);
      using (var connection = OptimaContext.Instance.Data.CreateConfigConnection())
      {
        IDbTransaction transaction = null;

        try
        {
          // The print insert and the optional attachment share this transaction, so a failed
          // attachment also undoes the insert.
          transaction = connection.BeginTransaction();

          IDbCommand command = connection.CreateCommand();
          command.Transaction = transaction;

          command.CommandType = CommandType.StoredProcedure;
          command.CommandText = "[CDN].[Wydruk_Dodaj]";

          // @wydruk_ID is an output parameter that the procedure fills with the new print's ID; -1
          // is only the value going in.
          IDbDataParameter paramWydruk_ID = command.CreateParameter();
          paramWydruk_ID.ParameterName = "@wydruk_ID";
          paramWydruk_ID.Value = -1;

          paramWydruk_ID.Direction = ParameterDirection.Output;
          command.Parameters.Add(paramWydruk_ID);

          // Edycja is cleared before the parameters are built from the print.
          wydruk.Edycja = string.Empty;
          // AddPrintParameters fills the procedure's inputs from the print; true is passed for
          // this add call.
          AddPrintParameters(wydruk, command, true);

          command.ExecuteScalar();

          // The new ID must be on the object before it is attached, because
          // PrivateAplikujPodlaczenieWydruku receives this print.
          wydruk.ID = Convert.ToInt32(paramWydruk_ID.Value);
          // The command is switched back to text because it is reused for the attachment inside
          // the same transaction.
          command.CommandType = CommandType.Text;

          // With a null set, the print is stored without any attachment.
          if (zestaw != null)
          {
            // dodajemy do zestawu
            PrivateAplikujPodlaczenieWydruku(wydruk, zestaw, command);
          }
          transaction.Commit();
        }
        catch (Exception)
        {
          // Resetting the ID to 0 marks the print as unsaved again, so a retry passes the ID check
          // in SprawdzMozliwoscDodaniaWydruku.
          wydruk.ID = 0;
          try
          {
            if (transaction != null)
            {
              transaction.Rollback();
            }
          }
          catch (Exception)
          {
          }
          throw;
        }
        finally
        {
          // The connection is closed on both the success and the failure path, before the using
          // block disposes it.
          connection.Close();
        }
      }
    }
    #endregion Operacje na Wydrukach
  }
}
