/*
 * Import variant of the exchange base class: it is built in Import mode and always reports the
 * same 26 item keys as its selection, namely 0 to 16, then 21, 22, 24, 25, and 28 to 32.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.Iwd
{
    public class IwdImport : IwdExportImportBase
    {
        private readonly List<int> selectedItems;

        public IwdImport(IwdImportExportParentMode mode, OptimaContext optimaContext, Action<JobInProgressStateEnum, string> logAction) : base(IwdImportExportMode.Import, mode, optimaContext, logAction)
        {
            selectedItems = new List<int>()
            {
                0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 21, 22, 24, 25, 28, 29, 30, 31, 32
            };
        }

        protected override List<int> SelectedItemsKeys()
        {
            return selectedItems;
        }
    }
}
