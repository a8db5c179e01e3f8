namespace Optima.Common.View.Presenters
{
	/// <summary>
	/// The 36 values run 0 to 35 in declaration order without gaps. An int cast yields these
	/// numbers, so renumbering a member changes its value everywhere it is cast or compared.
	/// </summary>
	public enum WizardPagesEnum{
		pageConfigServer = 0,
		pageServerConnection = 1,
		pageRestoreConfirmation = 2,
		pageNoErpBaseRestoreConfirmation = 3,
		pageConnectName = 4,
		pageConnectBase = 5,
		pageConnectInfo = 6,
		pageConnectTest = 7,
		pageCreateInfo = 8,
		pageConfigInfo = 9,
		pageConfigBase = 10,
		pageConfigTest = 11,
		pageConfigChoice = 12,
		pageConfigFile = 13,
		pageConfigRestoreName = 14,
		pageConfigAdmin = 15,
		pageConfigDemo = 16,
		pageConfigReplace = 17,
		pageBackupConfig = 18,
		pageBackupChoice = 19,
		pageBackupFile = 20,
		pageBackupVerify = 21,
		pageBackupTest = 22,
		pageBackupCopyInfo = 23,
		pageRestoreFirmStartPage = 24,
		pageServerAutenticationMethod = 25,
		pageServerConfigAutenticationMethod = 26,
		pageDatabaseName = 27,
		pageSummary = 28,
		pageBackupFirmStartPage = 29,
		pageBackupContent = 30,
		pageBackupLocalOrIBard = 31,
		pageSourceFileName = 32,
		pageFirmDestinationFileName = 33,
		pageConfigDestinationFileName = 34,
		pageBackupSummary = 35
	}
}
