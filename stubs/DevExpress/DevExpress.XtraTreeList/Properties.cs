// Stands in for DevExpress.XtraTreeList: the tree's protected internal hooks (node keys, node values) are overridden as protected
// internal by the program's tree lists, so their assembly sees this one's internals.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Optima.Common.View.WinForms")]
