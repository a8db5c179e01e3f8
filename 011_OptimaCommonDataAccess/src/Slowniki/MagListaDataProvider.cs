/*
 * Lists rows of CDN.Magazyny sorted by Mag_Symbol, with an extra text column TypString computed
 * for each row from Mag_Typ and Mag_Unijny. The constructor declares TypString as a custom field.
 * When a caller asks for it, UpdateRequiredFields pulls in its two source columns,
 * AddCustomColumns adds an empty string column to the table, and ProcessRow fills that column for
 * each loaded row. Mag_Nieaktywny and Mag_Konto are loaded on every query, whether or not they
 * were requested.
 */
namespace Optima.Common.DataAccess.Slowniki
{
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Data;
   using System.Linq;

   using Optima.Common.DataAccess.Common;
   using static Optima.Common.DataAccess.Helper.AllItem;
   using Optima.Common.Helpers;
   using Optima.Common.Properties;

   #region Interface

   public class MagListaDataProvider : AllItemDataProvider
   {
      #region Public methods

      public MagListaDataProvider(IDataContext dataContext)
         : base(dataContext)
      {
         KeyField = "Mag_MagId";
         AddFields("Mag_Symbol", "Mag_Nazwa", "Mag_Typ", "Mag_Unijny", "Mag_Nieaktywny", "Mag_Konto");
         DeclareCustomFields("TypString");

         // TypString has no SQL source and is only filled in ProcessRow, so row processing is
         // switched on here.
         EnableRowProcessing = true;
      }

      #endregion

      #region Protected methods

      protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
      {
         base.AddCustomColumns(table, requiredFields, context);

         if (requiredFields.Contains("TypString"))
         {
            // AddIfNotContains avoids a duplicate column if the base call above already created
            // one.
            DataColumn column = table.Columns.AddIfNotContains("TypString");
            column.DataType = typeof(string);
         }
      }


      protected override void UpdateRequiredFields(IList<string> fields)
      {
         base.UpdateRequiredFields(fields);

         // ProcessRow reads both of these columns to build TypString, so they are fetched even
         // when the caller did not request them.
         if (fields.Contains("TypString"))
         {
            fields.AddIfNotContains("Mag_Typ");
            fields.AddIfNotContains("Mag_Unijny");
         }

         // These two columns are added whatever fields the caller requested.
         fields.AddIfNotContains("Mag_Nieaktywny");
         fields.AddIfNotContains("Mag_Konto");
      }

      protected override void ProcessRow(ProcessRowEventArgs args)
      {
         base.ProcessRow(args);

         if (args.RequiredFields.Contains("TypString"))
         {
            args.Row["TypString"] = TypString(args.Row.GetIntOrDefault("Mag_Typ"), args.Row.GetIntOrDefault("Mag_Unijny"));
         }
      }

      #endregion

      #region Protected properties

      protected override string From
      {
         get
         {
            return "CDN.Magazyny A";
         }
      }

      protected override string[] DefaultSorting
      {
         get
         {
            return new[] { "Mag_Symbol" };
         }
      }

      protected override AllItemGenders AllItemGender
      {
         get
         {
            return AllItemGenders.NonMasculine;
         }
      }

      protected override string AllItemValueField
      {
         get
         {
            return "Mag_Symbol";
         }
      }
      #endregion

      #region Private methods
      /// <summary>
      /// Maps the type code to a short label: 1 gives L, 3 gives S, 4 gives M, and any other code
      /// gives an empty string. For 2 the config flag decides first: OOddzialowa true gives C;
      /// otherwise unijny 1 gives "O UE" and any other value gives "O".
      /// </summary>
      [Localizable(false)]
      private string TypString(int typ, int unijny)
      {
         switch (typ)
         {
            case 1:
               return "L";
            case 2:
               return Context.ConfigAccess.OOddzialowa ? "C" : unijny != 1 ? "O" : "O UE";
            case 4:
               return "M";
            case 3:
               return "S";
         }

         return string.Empty;
      }

      #endregion
   }

   #endregion
}
