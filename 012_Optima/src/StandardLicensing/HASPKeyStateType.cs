namespace StandardLicensing
{
    /// <summary>
    /// Stan modulu w kluczu HASP, jak go zwraca IApplication.HASPGetLicenceStateInfo(modul): 1 - modul wazny
    /// (tak samo czyta go LicenseStateInfo/LicenceStateInfo.cs). Pozostalych wartosci kod nie nazywa.
    /// </summary>
    internal enum HASPKeyStateType
    {
        hkstOK = 1
    }
}
