/*
 * Holds one Application object, either created here or passed in, and can set its configuration
 * connection string and HASP server arguments at construction. CreateApplicationObject returns
 * that same instance on every call, marked as not temporary.
 */
using Optima.Core.Abstractions;
using CDNBase;

internal class ApplicationObjectInitializer : IApplicationObjectInitializer
{
	// Fields...
	private readonly Application	application;
	// Constructors...
	public ApplicationObjectInitializer()							{ application = new ApplicationClass(); }
	public ApplicationObjectInitializer( Application Application )	{ application = Application; }

	public ApplicationObjectInitializer( string KonfigConnectStr, string HASPArgs )
	{
		application = new ApplicationClass();

		// An empty or null argument leaves that setting at the value the new object already has.
		if( ! string.IsNullOrEmpty( KonfigConnectStr ) )
			((IApplication)application).KonfigConnectStr		= KonfigConnectStr;
		if( ! string.IsNullOrEmpty( HASPArgs ) )
			((IApplication)application).HASPServerCommandLine	= HASPArgs;
	}

	public (Application Application, bool IsTemporary) CreateApplicationObject()
		=> (application, IsTemporary: false);
}
