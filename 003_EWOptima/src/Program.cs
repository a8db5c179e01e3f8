/*
 * Entry point: builds the Optima export app and runs its Execute.
 */
using EWOptima;

internal class Program
{
    static void Main(string[] args)
    {
        new EWOptimaApp().Execute();
    }
}
