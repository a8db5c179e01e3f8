namespace EvraNix.Service
{
    /// <summary>
    /// Module of the workflow engine a process belongs to.
    /// </summary>
    public enum EvraNixProcessModule
    {
    }
}
