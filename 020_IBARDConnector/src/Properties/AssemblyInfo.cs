using System.Runtime.CompilerServices;

// The tests drive the internal executors and uploaders against local stand-ins.
[assembly: InternalsVisibleTo("Optima.Tests")]
