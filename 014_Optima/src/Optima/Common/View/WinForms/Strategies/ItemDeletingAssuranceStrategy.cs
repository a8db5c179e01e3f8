/*
 * Decides which list rows a delete command acts on and asks the user to confirm. GetItemsToDelete
 * uses the selected items when the many-item policy allows it and something is selected. The
 * policy comes from the optional delegate, or is WhenNotBlocked by default. Otherwise it falls
 * back to the current key or item. The out flag log is true on the many-item path, and false on
 * the single-item path and whenever null is returned. Protected virtual hooks show the block,
 * no-selection and confirmation messages, so subclasses can replace them.
 */
using System;
using Optima.Common.Helpers;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;
using Optima.Common.Resources;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Controls;
using CDNBase;
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms.Strategies
{
    public class ItemDeletingAssuranceStrategy
    {
        protected readonly ViewContext context;
        readonly Func<DeleteManyItems> allowDeleteManyItems;

        /// <summary>
        /// Without a delegate the policy stays WhenNotBlocked.
        /// </summary>
        internal ItemDeletingAssuranceStrategy(ViewContext context)
            : this(context, null)
        {}

        public ItemDeletingAssuranceStrategy(ViewContext context, Func<DeleteManyItems> allowDeleteManyItems)
        {
            this.context = context;
            this.allowDeleteManyItems = allowDeleteManyItems;
        }

        #region API

            public object[] GetItemsToDelete(IListControl listControl, out bool log)
            {
                // Same as passing askUser as true, so a confirmation is shown.
                return GetItemsToDelete(listControl, out log, true);
            }

            public object[] GetItemsToDelete(IListControl listControl, out bool log, bool askUser)
            {
                var items = listControl.GetSelectedItems(true);
                DeleteManyItems deleteManyItems = DeleteManyItems.WhenNotBlocked;
                if (allowDeleteManyItems != null)
                {
                    deleteManyItems = allowDeleteManyItems();
                }

                // A one-element selection also takes this branch. A policy of Never always sends
                // the call to the current-record branch.
                if (deleteManyItems != DeleteManyItems.Never &&
                    items != null && items.Length > 0)
                {
                    // Stays true when askUser is false; otherwise OnEnsureDeleteMany sets it.
                    log = true;

                    // Only WhenNotBlocked checks the operator block. When blocked, no
                    // fallback to the current record is tried.
                    if (deleteManyItems == DeleteManyItems.WhenNotBlocked && GetIsSeryjneUsuwanieBlokowane())
                    {
                        OnManyItemsDeletionBlocked();
                    }
                    else if (!askUser || OnEnsureDeleteMany(ref items, out log))
                    {
                        // Example: with policy WhenNotBlocked, no operator block, three selected
                        // rows and a confirmation, all three rows are returned with log true.
                        return items;
                    }
                }
                else
                {
                    // The key is preferred over the item object. When both are null there is
                    // nothing to delete.
                    object item = listControl.CurrentKey ?? listControl.CurrentItem;

                    if (item != null)
                    {
                        log = false;

                        if (!askUser || OnEnsureDeleteOne(item, out log))
                        {
                            return new[] { item };
                        }
                    }
                    else
                    {
                        OnNoItemSelected();
                    }
                }

                // Reached on a block, a refusal or an empty selection, so the caller gets null and
                // log false.
                log = false;
                return null;
            }

        #endregion


        #region private & protected methods

            /// <summary>
            /// Obsługuje Parametr Blokada Seryjnego Usuwania
            /// Sprawdza jego wartość dla operatora
            /// </summary>
            /// <returns>True - blokada</returns>
            private bool GetIsSeryjneUsuwanieBlokowane()
            {
                // Without an access object or login info this returns false, meaning no block.
                IOptimaContext ctx = OptimaContext.Instance;
                if (ctx.OptimaAccess != null && ctx.OptimaAccess.LoginInfo != null)
                {
                    CDNBase.IParametryOperatora operatorParams = (CDNBase.IParametryOperatora)ctx.OptimaAccess.LoginInfo.OperatorParam;
                    return operatorParams.BlokadaSeryjnegoUsuwania.Condition();
                }
                return false;
            }

            protected virtual void OnManyItemsDeletionBlocked()
            {
                context.ViewManager.ShowMessage(OptimaMessageId.Blokada_BlokadaUsuwani_SeryjneUsuwanieBlokowaneComunikat);
            }

            protected virtual void OnNoItemSelected()
            {
                context.ViewManager.ShowMessage(MessageType.Error, OpListFormResources.NoRecordSelectedForDeletionError);
            }

            protected virtual bool OnEnsureDeleteOne(object item, out bool log)
            {
                OptimaMessage confirmDelete = context.MessageManager.GetMessage(OptimaMessageId.CommonLists_ConfirmDeleteOne);
                log = false;
                return context.ViewManager.ShowMessage(confirmDelete).IsPositive();
            }

            /// <summary>
            /// Items are passed by ref so an override can narrow the list. This version leaves the
            /// list as is and sets log to true before asking.
            /// </summary>
            protected virtual bool OnEnsureDeleteMany(ref object[] items, out bool log)
            {
                OptimaMessage confirmDeleteMany = context.MessageManager.GetMessage(OptimaMessageId.CommonLists_ConfirmDeleteMany);
                log = true;
                return context.ViewManager.ShowMessage(confirmDeleteMany).IsPositive();
            }

        #endregion
    }
}
