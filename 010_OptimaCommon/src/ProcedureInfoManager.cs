/*
 * Reads the procedure list once per instance from an XML resource embedded in the same assembly,
 * then answers lookups from it by id or as a whole list.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace Optima.Common
{
	public class ProcedureInfoManager
	{
		ProcedureBag _procedures;

		public ProcedureInfoManager()
		{
			Stream stream = GetBufferStream();
			LoadProcedures(stream);
		}

		public ProcedureInfo GetProcedure(int id)
		{
			return _procedures.GetProcedure(id);
		}

		public ProcedureInfo GetProcedure(ProcedureId id)
		{
			return _procedures.GetProcedure(id);
		}

		public IEnumerable<ProcedureInfo> GetProcedures()
		{
			return _procedures.Procedures;
		}

		private void LoadProcedures(Stream stream)
		{
			XmlSerializer xsr = new XmlSerializer(typeof(ProcedureBag));
			_procedures = (ProcedureBag)xsr.Deserialize(stream);
		}

		private static Stream GetBufferStream()
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			// Returns null when no resource with this name is embedded, and deserializing a null
			// stream then fails in the constructor.
			return assembly.GetManifestResourceStream("Optima.Common.Procedures.xml");
		}
	}
}
