/*
 * Contract that supplies one object to stand for an empty value.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace EmptyValues
{
    internal interface IEmptyValueProvider
    {
        object EmptyValue { get; }
    }
}
