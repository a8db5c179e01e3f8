namespace Optima.Common.View
{
    /// <summary>
    /// Aktywna kontrolka formularza edycji, zapamiętana między kolejnymi dodaniami seryjnymi:
    /// nazwy kontrolek od formularza do kontrolki z fokusem.
    /// </summary>
    public struct ActiveControlInfo
    {
        public ActiveControlInfo(string[] controlNames)
        {
            ControlNames = controlNames;
        }

        public string[] ControlNames { get; }
    }
}
