namespace Optima.Common.View.FenvoVex.ePracownik.OptimaItems
{
	/// <summary>
	/// XML wraz z typem.
	/// </summary>
	internal class XmlTyp
	{
		/// <summary>
		/// A plain pair of the XML text and its type label, as read by XmlTypConversion.
		/// </summary>
		public XmlTyp(string xml, string typ)
		{
			this.xml = xml;
			this.typ = typ;
		}

		public string xml
		{
			get;
			set;
		}

		public string typ
		{
			get;
			set;
		}
	}
}
