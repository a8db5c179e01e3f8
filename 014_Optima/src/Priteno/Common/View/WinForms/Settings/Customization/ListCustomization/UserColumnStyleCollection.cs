/*
 * Bindable, XML-serializable list of column styles; BindingList reports each item's property
 * changes as ListChanged events.
 */
using System.Xml.Serialization;

namespace Priteno.Common.View.WinForms.Settings.Customization.ListCustomization
{
    [XmlType]
    public class UserColumnStyleCollection : System.ComponentModel.BindingList<UserColumnStyle>
    {
    }
}
