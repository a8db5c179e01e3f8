/*
 * Moves one operator's customization rows between the CDN.UstawieniaCustomizacji table and an XML
 * text, and can also delete them. Export reads the rows, groups them by view into
 * AdditionalSettings and serializes them with AdditionalSettingsForOperatorStorage. Import parses
 * such text, replaces the operator's rows in a transaction and asks the main view to reapply
 * settings from the repository. For the logged-in operator, the cached repository is cleared and
 * the main view withdraws its customization. The explicit interface members pass the same text
 * through two conversion methods that return it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.Common;
using CDNHeal;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Settings.AdditionalStorage
{
    [ComVisible(true)]
    public class AdditionalSettingsForOperatorManager : IPersonalizationSettingsImporter, IPersonalizationSettingsExporter
    {
        private readonly OptimaContext _optimaContext;
        private readonly IAdditionalSettingsRepository _repository;
        private readonly ICustomizableMainView _customizableMainView;

        public AdditionalSettingsForOperatorManager(OptimaContext optimaContext, IAdditionalSettingsRepository repository, ICustomizableMainView customizableMainView)
        {
            _optimaContext = optimaContext;
            _repository = repository;
            _customizableMainView = customizableMainView;
        }

        /// <summary>
        /// Deletes all rows of the operator in one transaction. Only InvalidOperationException is
        /// rolled back here; other exceptions leave through the using block, which disposes the
        /// connection.
        /// </summary>
        public void Reset(int operatorID)
        {
            using (IDbConnection conn = _optimaContext.Data.CreateConfigConnection())
            {
                IDbTransaction t = conn.BeginTransaction();
                IDbCommand c = conn.CreateCommand();

                c.CommandText = string.Format("delete from CDN.UstawieniaCustomizacji where UCu_Operator = {0}", operatorID);
                c.Transaction = t;

                try
                {
                    c.ExecuteNonQuery();
                    t.Commit();
                    conn.Close();

                    // The cache and the view are reset only after a successful commit, and only
                    // for the logged-in operator.
                    if (AffectsCurrentOperator(operatorID))
                    {
                        _repository.Clear();
                        _customizableMainView.WithdrawCustomizationSettings();
                    }
                }
                catch (InvalidOperationException)
                {
                    t.Rollback();
                    conn.Close();
                    throw;
                }
            }
                
        }

		private bool AffectsCurrentOperator(int operatorId)
		{
			return operatorId == _optimaContext.OptimaAccess.LoginInfo.OperatorID;
		}

    	/// <summary>
    	/// Expects text in the AdditionalSettingsForOperatorStorage XML format, where each View
    	/// element's Id is a view number. The old rows are deleted and the new ones inserted in one
    	/// transaction, so a DbException leaves the previous rows in place.
    	/// </summary>
    	public void Import(int operatorID, string value)
        {
            // The logged-in operator's cache and view are cleared before parsing, so they stay
            // cleared even if parsing below fails.
            if (AffectsCurrentOperator(operatorID))
		    {
                _repository.Clear();
                _customizableMainView.WithdrawCustomizationSettings();
            }

		    AdditionalSettingsForOperatorStorage additionalSettingsForOperatorStorage = new AdditionalSettingsForOperatorStorage();
            var additionalSettingsForOperator = additionalSettingsForOperatorStorage.Load(value);

            using (IDbConnection conn = _optimaContext.Data.CreateConfigConnection())
            {
                IDbCommand c = conn.CreateCommand();
                IDbTransaction t = conn.BeginTransaction();
                c.Transaction = t;

                try
                {
                    c.CommandText = string.Format("delete from CDN.UstawieniaCustomizacji where UCu_Operator={0}", operatorID);
                    c.ExecuteNonQuery();
                    
                    foreach (var setting in additionalSettingsForOperator)
                    {
                        var viewId = (int) setting.Key;

                        // Each imported view first gets a tab page accessibility row carrying
                        // Inaccessible's number. This row is written even when the view brings no
                        // values.
                        c.CommandText = string.Format(
                            "insert into CDN.UstawieniaCustomizacji (UCu_Widok, UCu_Ustawienie, UCu_Operator, UCu_Nazwa, Ucu_Wartosc) values({0}, {1}, {2}, '{3}', '{4}')",
                            viewId, (int)CustomSettingId.TabPageAccesibility, operatorID, string.Empty,
                            ((int)TabPageAccessibility.Accessibility.Inaccessible).ToString());
                        c.ExecuteNonQuery();

                        foreach (var customSettings in setting.Value.AvailableSettings)
                        {
                            // Global settings are skipped. Only per-operator kinds become rows,
                            // one row per name and value pair, and both pass through
                            // DoubleApostrophe before going inside the quoted literals.
                            if (!customSettings.Global)
                            {
                                var customSettingId = (int)customSettings.SettingId;
                                foreach (var valuesPerPage in customSettings.Settings)
                                {
                                    c.CommandText =
                                        string.Format(
                                            "insert into CDN.UstawieniaCustomizacji (UCu_Widok, UCu_Ustawienie, UCu_Operator, UCu_Nazwa, Ucu_Wartosc) values({0}, {1}, {2}, '{3}', '{4}')",
                                            viewId, customSettingId, operatorID, valuesPerPage.Key.DoubleApostrophe(), valuesPerPage.Value.DoubleApostrophe());
                                    c.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                    t.Commit();
                    conn.Close();
                }
                catch (DbException)
                {
                    t.Rollback();
                    conn.Close();
                    throw;
                }
				// Runs for any operator, not only the logged-in one. It is reached only after the
				// commit succeeds, because a caught DbException is rethrown.
				_customizableMainView.ApplyAdditionalSettings(_repository);
			}
        }

        void IPersonalizationSettingsImporter.Import(int operatorID, string value)
        {
            Import(operatorID, ConvertFromCDNHealFormatToAdditionalSettingsForOperatorStorageFormat(value));
        }

        /// <summary>
        /// Builds a new AdditionalSettings for each view number found in the rows. A row whose
        /// setting id has no matching settings object is dropped. A later row with the same view,
        /// setting and name overwrites an earlier one.
        /// </summary>
        public string Export(int operatorID)
        {
            string sql =
                string.Format("select UCu_Widok, UCu_Ustawienie, UCu_Nazwa, UCu_Wartosc from CDN.UstawieniaCustomizacji where UCu_Operator = {0}", operatorID);
            var ds = _optimaContext.Data.SqlUtils.GetSqlDataTable(sql, true);

            var additionalSettingsForOperator = new Dictionary<ViewId, AdditionalSettings>();

            foreach(DataRow row in ds.Rows)
            {
                var viewId = (ViewId) row["UCu_Widok"];
                AdditionalSettings additionalSetting;
                if (!additionalSettingsForOperator.ContainsKey(viewId))
                {
                    additionalSetting = new AdditionalSettings();
                    additionalSettingsForOperator[viewId] = additionalSetting;
                }
                else
                {
                    additionalSetting = additionalSettingsForOperator[viewId];
                }

                var customSettingId = (CustomSettingId) row["UCu_Ustawienie"];
                ICustomizationSettings customizationSettings =
                    additionalSetting.GetCustomizationSettingByCustomSettingId(customSettingId);

                if (customizationSettings != null)
                {
                    customizationSettings.Settings[(string) row["UCu_Nazwa"]] = (string) row["UCu_Wartosc"];
                }
            }

            // Only non-global settings reach the XML, because the per-view entries written by the
            // storage keep only non-global kinds.
            var exportManager = new AdditionalSettingsForOperatorStorage();
            return exportManager.Save(additionalSettingsForOperator);
        }

        string IPersonalizationSettingsExporter.Export(int operatorID)
        {
            return ConvertFromAdditionalSettingsForOperatorStorageFormatToCDNHealFormat(Export(operatorID));
        }

        /// <summary>
        /// Both conversions return their input unchanged, so the interface members and the public
        /// members produce and accept the same text.
        /// </summary>
        private string ConvertFromAdditionalSettingsForOperatorStorageFormatToCDNHealFormat(string format)
        {
            return format;
        }

         private string ConvertFromCDNHealFormatToAdditionalSettingsForOperatorStorageFormat(string format)
        {
            return format;
        }
    }
}
