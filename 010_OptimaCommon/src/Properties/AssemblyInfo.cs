using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("010_OptimaCommon.Tests")]
