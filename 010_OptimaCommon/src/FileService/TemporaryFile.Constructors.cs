using System.IO;

namespace Optima.Common.FileService
{
	public partial class TemporaryFile
	{
		/// <summary>A relative name is placed in the user's temporary folder.</summary>
		public TemporaryFile(string fileName)
			: this(fileName, Path.GetTempPath())
		{
		}
	}
}
