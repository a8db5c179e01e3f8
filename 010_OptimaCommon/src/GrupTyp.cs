namespace Optima.Common
{
    /// <summary>
    /// The group kinds (Gru_Typ) ConfigService reads. GrupaKlienta is the customer group the code queries as Gru_Typ = 31
    /// (014 LookupRegistry, WizardParametrDynamicznyView); the code gives JednMiary no number: it takes the first one.
    /// </summary>
    public enum GrupTyp
    {
        JednMiary = 0,
        GrupaKlienta = 31,
    }
}
