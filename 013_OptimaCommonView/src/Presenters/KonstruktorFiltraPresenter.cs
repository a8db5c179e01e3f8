/*
 * Drives the filter editor. It loads the filter, its operators and its dynamic variables into the
 * view, checks the filter's SQL, and stores the filter through the view's FilterManager. OnLoad
 * must run before TrySave, because it captures View.Filter into the field that TrySave reads.
 * Saving a named filter either adds or updates it. When the manager refuses, the user is offered a
 * rename through the view wired by LookupFilterName, whose SaveChanges sets the new name and saves
 * again.
 */
using Optima.Common.DataAccess;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Filters;
using Optima.Common.Logic.Messages;
using System.Data.Common;
using System.Linq;

namespace Optima.Common.View.Presenters
{
	/// <remarks><preliminary/></remarks>
	public class KonstruktorFiltraPresenter : BasicEditPresenter<IKonstruktorFiltraView>
    {
        /// <summary>
        /// Set only in OnLoad. TrySave reads it for the filter's type and owner and passes it to
        /// the add or update call.
        /// </summary>
        private IFilter filter;

        /// <summary>
        /// Presenter konstruktora awansowego filtru
        /// </summary>
        /// <param name="view">Widok 'Konstruktora filtra'</param>
        public KonstruktorFiltraPresenter(IKonstruktorFiltraView view)
            : base(view)
        {
        }

        /// <remarks><preliminary/></remarks>
        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Sprawdza poprawność filtru
        /// </summary>
        /// <returns><value>true</value> jeśli udało się poprawnie skonstruować zapytanie</returns>
        public bool CheckQuerySyntax(IFilterableListDataProvider filteredListDataProvider)
        {
            try
            {
                // Only a DbException is turned into a message and a false result; any other
                // exception escapes to the caller.
                filteredListDataProvider.TestQueryWithIncludedFilter(View.Filter.SQLExpression);
                return true;
            }
            catch (DbException dbException)
            {
                View.ShowInvalidSqlMessage(dbException);
                return false;
            }
        }

        /// <remarks><preliminary/></remarks>
        protected override bool TrySave(bool requestClose)
        {
            // The base result is ignored; the outcome comes from the steps below.
            base.TrySave(requestClose);
            if (View.FilterName != string.Empty) // obsluga filtrow nienazwanych
            {
                // An obligatory filter that has dynamic parameters, or that fails the manager's
                // check, aborts the save with an exception. When the configuration does not use
                // obligatory filters, the view only shows information and saving continues.
                if (filter.Type == FilterType.ObligatoryFilter)
                {
                    if (View.FilterManager.FilterHasDynamicParameters(filter))
                    {
                        throw new OptimaMessageException(OptimaMessageId.FilteredListIsNotSupported);
                    }

                    if (!View.FilterManager.ObligatoryFilterCorrect(View.Filter, filter.OwnerId))
                    {
                        throw new OptimaMessageException(OptimaMessageId.ObligatoryFilterIncorrect);
                    }

                    if (!this.Context.ConfigService.UseObligatoryFilter)
                    {
                        View.ShowObligatoryFilterInfo();
                    }
                }


                // A nonzero GeneratedId means the filter is already stored, so it is updated; zero
                // means it is added.
                if (View.Filter.GeneratedId != 0)
                {
                    if (View.FilterManager.UpdateFilter(filter))
                    {
                        return true;
                    }
                }
                else
                {
                    if (View.FilterManager.AddFilter(filter))
                    {
                        return true;
                    }
                }

                // Reached when the add or update returns false. The name-exists message is shown,
                // and the save reports failure whatever the answer; the answer No also opens the
                // rename view.
                OptimaMessage messageShown = Context.MessageManager.GetMessage(OptimaMessageId.FilterNameExists);
                ViewResult result = Context.MessageShower.ShowMessage(messageShown);

                if (result == ViewResult.No)
                {
                    View.RenameFilter();
                    return false;  
                }

                return false;
            }
            return true;
        }

        /// <remarks><preliminary/></remarks>
        protected override void OnLoad()
        {
            base.OnLoad();
            filter = View.Filter;
            FilterManager filterManager = View.FilterManager;
            if (filterManager != null)
            {
                FilterContext filterContext = filterManager.FilterContext;
                if (filterContext.DatabaseEntityInfoCollection != null)
                {
                    View.DatabaseEntityInfoCollection = filterContext.DatabaseEntityInfoCollection;
                }
                View.OparatorsDataSource = filterContext.Operators.SortByValue();
                var tmpDynamicVariables = filterManager.GetDynamicVariables();
                if (tmpDynamicVariables != null && tmpDynamicVariables.Any())
                {
                    foreach (var keyValuePair in tmpDynamicVariables)
                    {
                        View.DynamicVariables.Add(keyValuePair.Key, keyValuePair.Value);
                    }
                }
                
                // Admins keep full editing. For other users, a protected filter becomes read-only
                // and an unprotected one has its options locked.
                if (!filterContext.Admin)
                {
                    if (filter.IsProtected)
                    {
                        View.DisableEditing();
                    }
                    else
                    {
                        View.LockOptions = true;
                    }
                }
            }
        }

        /// <remarks><preliminary/></remarks>
        public void LookupFilterName(IZmienNazweFiltraView view)
        {
            view.LastFilterName = View.FilterName;
            // SavedFilter.OnSavedAndClosed wraps SaveChanges so that it serves as the rename
            // view's Saved handler.
            view.Saved += SavedFilter.OnSavedAndClosed(SaveChanges);
            view.Cancelled += CancelChanges;
        }

		private void SaveChanges(object sender, System.EventArgs e)
		{
			IZmienNazweFiltraView view = (IZmienNazweFiltraView)sender;
			View.FilterName = view.CurrentFilterName;
			Save(true);
		}

		private void CancelChanges(object sender, System.EventArgs e)
		{
		    // Closes this presenter's own filter view, not the rename view that raised the event.
		    View.Close();
		}
    }
}
