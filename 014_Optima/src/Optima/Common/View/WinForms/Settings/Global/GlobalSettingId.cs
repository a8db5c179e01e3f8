/*
 * Identifies global user interface settings, such as list behaviour, window modes, fonts, dialog
 * folder paths and remembered answers to prompts.
 */
namespace Optima.Common.View.WinForms.Settings.Global
{
    public enum GlobalSettingId
    {
        /// <summary>
        /// Only this member has an explicit value, so each later one is the previous value plus
        /// one: ListControl_ForceWhiteBackground is 2 and ShowAnimation is 3. Inserting or
        /// reordering members shifts the number of every member after it. No member is 0, so
        /// default(GlobalSettingId) matches no name.
        /// </summary>
        ListControl_StartsWith = 1,
        ListControl_ForceWhiteBackground,
        ShowAnimation,
        OpForm_ResizingMode,
        LargeIcons,
        ConfirmClose,
        SingleWindowMode,
        ActiveEditor,
        FormToolbar,
        DoubleBuffer,
        MovieWatched,
        Font,
        LockSynCall,
        ExportedFilesOpening,
        StatusBarVisible,
        GusImportFormLayout,
        MessagePanelMainPermissionSet,
        MessagePanelInfoPermissionSet,
        OdsTrnHandl,
        KhOdsTrnHandl,
        ViesImportFormLayout,
        PrintoutsExportFolderDialogPath,
        FAChangeBufor,
        FAChangeGeneruj,
        PAChangeBufor,
        PAChangeGeneruj,
        FZChangeBufor,
        FZChangeGeneruj,
        PFChangeBufor,
        WZChangeBufor,
        PZChangeBufor,
        RibbonSizeInfoShown,
        UiLanguage,
        SoaLogFilePath,
        iKsiegowosc24MailboxLastChecked,
        iKsiegowosc24MailboxLastValueRead,
        MultilineTextCellsOnLists,
        IWDSaveErrorReportFileFolderDialogPath,
        KSeF_RejestrSprzedazy,
        KSeF_RejestrZakupow,
        KSeF_RejestrSprzedazyZapamietajNiePytaj,
        KSeF_RejestrZakupowZapamietajNiePytaj,
        ShowCompanyInfoViewOnStartup,
        WszystkoPlWylaczoneInfo,
    }
}
