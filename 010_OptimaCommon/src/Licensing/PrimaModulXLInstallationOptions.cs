/*
 * Declares one installation option, CrystalReports, with the explicit numeric value 515.
 */
namespace Optima.Common.Licensing;

public enum PrimaModulXLInstallationOptions
{
	CrystalReports = 515,
} // enum PrimaModulXLInstallationOptions
