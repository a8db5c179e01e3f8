namespace Optima.Common.Logic.Apfino
{
	public partial class ApfinoOptimaWrapper
	{
	}
}
