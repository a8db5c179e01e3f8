/*
 * Design-time designer for repository items that, when an item belongs to an owner editor, answers
 * inheritance queries with the owner's inheritance state. When OwnerEdit is set, GetService
 * returns the designer itself for IInheritanceService. GetInheritanceAttribute then asks the owner
 * editor's site for its own inheritance service and returns that service's answer for the owner.
 * Without a site or a service, the default attribute is returned. Property descriptors are
 * converted through DXPropertyDescriptor after the base filtering.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors.Repository;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using RepositoryItemDesign;

namespace RepositoryItemDesign
{
    internal class RepositoryItemDesigner : ComponentDesigner, IInheritanceService
    {
        private OpLookupInPlaceEditRepositoryItem repositoryItem;

        #region Public Methods

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // Null when the component is some other type, because the "as" cast does not throw.
            repositoryItem = component as OpLookupInPlaceEditRepositoryItem;
        }

        protected override object GetService(Type serviceType)
        {
            // Items without an owner editor fall back to base services, so inheritance queries
            // made through this designer's services reach the methods below only when OwnerEdit is
            // set.
            if (Item.OwnerEdit != null && serviceType.Equals(typeof(IInheritanceService)))
                return this;
            return base.GetService(serviceType);
        }

        protected override void PostFilterProperties(IDictionary properties)
        {
            base.PostFilterProperties(properties);
            DXPropertyDescriptor.ConvertDescriptors(properties, null);
        }

        #endregion

        #region Public Properties

        public virtual RepositoryItem Item
        {
            // Null when the designed component is not a RepositoryItem.
            get { return Component as RepositoryItem; }
        }

        #endregion

        #region IInheritanceService Members

        /// <summary>
        /// Adds no components.
        /// </summary>
        void IInheritanceService.AddInheritedComponents(IComponent component, IContainer container)
        {
        }

        InheritanceAttribute IInheritanceService.GetInheritanceAttribute(IComponent component)
        {
            // An owner editor that is not sited gives the default attribute.
            if (((Component)this.Item.OwnerEdit).Site == null)
                return InheritanceAttribute.Default;
            IInheritanceService inheritanceService = ((Component)this.Item.OwnerEdit).Site.GetService(typeof(IInheritanceService)) as IInheritanceService;
            if (inheritanceService == null)
                return InheritanceAttribute.Default;
            // The item takes on whatever inheritance status the owner editor has in its own
            // designer.
            return inheritanceService.GetInheritanceAttribute((IComponent)this.Item.OwnerEdit);
        }

        #endregion
    }
}
