using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Optima.Tests")]
