using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Optima.Common.Helpers
{
	/// <summary>
	/// Deep copy of a serializable object (the caches and messages clone what does not implement ICloneable).
	/// </summary>
	public static class CloneHelper
	{
		public static T Clone<T>(T source)
		{
			if (source == null)
				return default(T);
			var formatter = new BinaryFormatter();
			using (var stream = new MemoryStream())
			{
				formatter.Serialize(stream, source);
				stream.Position = 0;
				return (T)formatter.Deserialize(stream);
			}
		}
	}
}
