namespace Optima.Common.View.Presenters.Logistyka
{
	using log4net;

	using Optima.Common.View.Logistyka;

	/// <summary>
	/// Kontroler do podgladu dokumentów związanych z kontrachentem
	/// </summary>
	public class CustomerRelatedItemsPresenter : Presenter<ICustomerRelatedItemsView>, ICustomerRelatedItemsPresenter
	{
		/// <summary>
		/// Logger for this presenter type. The class adds nothing to the base presenter beyond the
		/// view interface.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(typeof(CustomerRelatedItemsPresenter));

		/// <summary>
		/// konstruktor klasy
		/// </summary>
		/// <param name="view"></param>
		public CustomerRelatedItemsPresenter(ICustomerRelatedItemsView view)
			: base(view)
		{
			
		}
	}
}
