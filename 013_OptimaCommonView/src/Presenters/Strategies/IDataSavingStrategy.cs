/*
 * Strategy contract with Prepare, Save with close request, and Cancel.
 */
namespace Optima.Common.View.Presenters.Strategies
{
	public interface IDataSavingStrategy
	{
		void Save(bool requestClose);
		void Cancel();
		void Prepare();
	}
}
