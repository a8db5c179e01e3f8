/*
 * Copies one operator's customization rows to another operator inside a single transaction on the
 * config connection. It then clears the cached repository when the target is the logged-in
 * operator.
 */
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Settings.Additional;

namespace Optima.Common.View.WinForms.Settings.AdditionalStorage
{
	public class AdditionalSettingsCloneManager
	{
		private readonly OptimaContext _optimaContext;
		private readonly IAdditionalSettingsRepository _repository;

		public AdditionalSettingsCloneManager(OptimaContext optimaContext, IAdditionalSettingsRepository repository)
		{
			_optimaContext = optimaContext;
			_repository = repository;
		}

		public void Clone(int srcOperatorId, int dstOperatorId)
		{
			using (var connection = _optimaContext.Data.CreateConfigConnection())
			{
				using (var transaction = connection.BeginTransaction())
				{
					var command = connection.CreateCommand();
					command.Transaction = transaction;

					// The target's rows are deleted first so that the copy does not add to them.
					// If both ids are equal, this also removes the source rows and the insert then
					// copies nothing.
					command.CommandText = string.Format("delete from CDN.UstawieniaCustomizacji where UCu_Operator = {0}",
														 dstOperatorId);
					command.ExecuteNonQuery();

					command.CommandText =
						string.Format("insert into CDN.UstawieniaCustomizacji (UCu_Widok, UCu_Ustawienie, UCu_Nazwa, UCu_Wartosc, UCu_Operator) select UCu_Widok, UCu_Ustawienie, UCu_Nazwa, UCu_Wartosc, {0} from CDN.UstawieniaCustomizacji where UCu_Operator = {1}",
										 dstOperatorId, srcOperatorId);
					command.ExecuteNonQuery();

					// After the copy, every tab page accessibility row of the target is set to the
					// text of Inaccessible's number, "1". Because TabPageAccessibility hides a
					// page for any value other than "0", copied tab pages start hidden.
					command.CommandText = string.Format(
						"update CDN.UstawieniaCustomizacji set UCu_Wartosc = '{0}' where UCu_Ustawienie = {1} and UCu_Operator = {2}", 
						string.Empty + (int)TabPageAccessibility.Accessibility.Inaccessible,
						(int)CustomSettingId.TabPageAccesibility,
						dstOperatorId);
					command.ExecuteNonQuery();

					transaction.Commit();

					// The cache is cleared only after Commit, and a failing command skips both.
					if (AffectsCurrentOperator(dstOperatorId))
						_repository.Clear();
				}
			}
		}

		private bool AffectsCurrentOperator(int operatorId)
		{
			return operatorId == _optimaContext.OptimaAccess.LoginInfo.OperatorID;
		}
	}
}
