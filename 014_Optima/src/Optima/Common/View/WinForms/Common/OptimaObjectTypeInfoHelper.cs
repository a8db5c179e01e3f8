/*
 * Resolves the business object behind a view as IOptimaObjectTypeInfo and can send an SMS for it.
 * Edit views yield their Item directly. Lookup list views take the first selected key and, unless
 * the key already is the object, open the list's edit view in preview mode with that key and read
 * its Item. The SMS path reuses the same loading and calls SmsHelper only when both the helper and
 * the extra data are present. Failures while loading are logged and turn into null.
 */
using CDNBase;
using Optima.Common.Helpers;
using Optima.Common.View.Sms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Dialogs;
using System;

namespace Optima.Common.View.WinForms.Common
{
    public class OptimaObjectTypeInfoHelper
    {
        private readonly IView _view;
        private readonly SmsHelper _smsHelper;

        public OptimaObjectTypeInfoHelper(IView parent)
            : this(parent, null)
        {
        }

        public OptimaObjectTypeInfoHelper(IView view, SmsHelper smsHelper)
        {
            _view = view;
            _smsHelper = smsHelper;
        }

        public IOptimaObjectTypeInfo CurrentOptimaObjectTypeInfo()
        {
            if (_view is IEditCollectionItemView)
                return (_view as IEditCollectionItemView).Item as IOptimaObjectTypeInfo;

            if (_view is ILookupListView)
                return SelectedEditItem(true);

            return null;
        }

        public IOptimaObjectTypeInfo SelectedEditItem(bool getIfOnlyOneIsSelected = false)
        {
            var lookupListView = _view as ILookupListView;
            if (lookupListView == null)
                return null;

            var selectedKeys = lookupListView.SelectedItemsKeys;
            // No selection gives null; one selected key counts only when getIfOnlyOneIsSelected is
            // true, while two or more always pass and the first key is used, so one key with the
            // flag false gives null.
            if (selectedKeys == null ||
                !((getIfOnlyOneIsSelected &&
                   selectedKeys.Length == 1) ||
                  selectedKeys.Length > 1)) return null;
            var selectedKey = selectedKeys[0];

            return GetSelectedItem(selectedKey);
        }

        public IOptimaObjectTypeInfo GetSelectedItem(object key)
        {
            return GetSelectedItemInternal(key, null, null);
        }

        private IOptimaObjectTypeInfo GetSelectedItemInternal(object key, string smsContent,
            Logic.Sms.ISmsFormExtraData smsFormExtraData)
        {
            if (key is IOptimaObjectTypeInfo)
                return key as IOptimaObjectTypeInfo;
            // Here the view is cast to ILookupListView and later to OpForm; ViewId.Unknown means
            // there is no edit view to load the item through.
            var viewId = ((ILookupListView)_view).EditViewId;
            if (viewId == ViewId.Unknown)
                return null;

            IOptimaObjectTypeInfo item = null;
            var viewManager = ((OpForm)_view).ViewManager;
            // The edit form is created only to read the item and is disposed on return; a null
            // form gives a null result.
            using (var inspector = (OpEditForm)viewManager.CreateView(viewId))
            {
                if (inspector != null)
                {
                    try
                    {
                        inspector.EditMode = EditMode.Preview;
                        // TypAndId and TypAndIdAndAtrID keys are replaced by their Id before the
                        // form receives them.
                        object keyAsTypIdId = key;
                        if (keyAsTypIdId is TypAndId)
                            keyAsTypIdId = (keyAsTypIdId as TypAndId).Id;
                        if (keyAsTypIdId is TypAndIdAndAtrID)
                            keyAsTypIdId = (keyAsTypIdId as TypAndIdAndAtrID).Id;
                        inspector.ItemKey = keyAsTypIdId;
                        inspector.Initialize();
                        if (inspector.Item is IOptimaObjectTypeInfo)
                        {
                            item = inspector.Item as IOptimaObjectTypeInfo;

                            // The plain lookup path passes null extra data, so only
                            // SendSmsForSelectedItem can send a message.
                            if (smsFormExtraData != null && _smsHelper != null)
                            {
                                this._smsHelper.SendMessageForOptimaItem(item, smsContent, smsFormExtraData);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while loading or sending is logged and the result becomes
                        // null instead of propagating.
                        var logger = log4net.LogManager.GetLogger(typeof(OptimaObjectTypeInfoHelper));
                        logger.Error(ex);
                        item = null;
                    }
                }

                return item;
            }
        }

        /// <summary>
        /// The result is discarded; no message goes out when the key is already an
        /// IOptimaObjectTypeInfo (returned before the SMS step), when no item is loaded, or without
        /// an SmsHelper.
        /// </summary>
        public void SendSmsForSelectedItem(object key, string smsContent, Logic.Sms.ISmsFormExtraData smsFormExtraData)
        {
            GetSelectedItemInternal(key, smsContent, smsFormExtraData);
        }
    }
}
