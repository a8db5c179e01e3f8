using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("016_MilaTo.Tests")]
