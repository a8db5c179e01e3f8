// The program's own COM library CDNHeal, written from its .NET callers: the libraries built on its objects.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("CDNHlmn")]
[assembly: InternalsVisibleTo("CDNPrac")]
[assembly: InternalsVisibleTo("CDNKH")]
[assembly: InternalsVisibleTo("CDNKPRR")]
[assembly: InternalsVisibleTo("CDNRVAT")]
[assembly: InternalsVisibleTo("CDNTwrb1")]
[assembly: InternalsVisibleTo("CDNDeklaracje")]
[assembly: InternalsVisibleTo("CDNHeal2")]
[assembly: InternalsVisibleTo("CDNWypb")]
[assembly: InternalsVisibleTo("CDNPlcfg")]
[assembly: InternalsVisibleTo("CDNSlow")]
[assembly: InternalsVisibleTo("CDNSchematy")]
[assembly: InternalsVisibleTo("CDNR2R")]
[assembly: InternalsVisibleTo("CDNSrtb")]
[assembly: InternalsVisibleTo("FenleTroSrv")]
