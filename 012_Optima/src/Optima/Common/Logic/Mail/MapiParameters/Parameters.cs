/*
 * Gathers the settings for mail operations: the client library, which defaults to mapi32.dll, and
 * separate parameter objects for logon, logoff, send and read, all created by the constructor.
 */
namespace Optima.Common.Logic.Mail.MapiParameters
{
	using System.Xml.Serialization;

	public class Parameters
	{
		public Parameters()
		{
			this.MailClientParameters = "mapi32.dll";
			this.LogonParameters = new LogonParameters();
			this.LogoffParameters = new ParameterBase();
			this.SendParameters = new ParameterBase();
			this.ReadParameters = new ParameterBase();
		}

		public Action Action { get; set; }
		public string MailClientParameters { get; set; }

		[XmlElement]
		public LogonParameters LogonParameters { get; set; }

		[XmlElement]
		public ParameterBase LogoffParameters { get; set; }

		[XmlElement]
		public ParameterBase SendParameters { get; set; }

		[XmlElement]
		public ParameterBase ReadParameters { get; set; }

		/// <summary>
		/// Copies one handle into all four parameter objects, so none of them may be null when this
		/// is called.
		/// </summary>
		public void SetParentHandle(long parentHandle)
		{
			this.LogonParameters.ParentHandle = parentHandle;
			this.LogoffParameters.ParentHandle = parentHandle;
			this.SendParameters.ParentHandle = parentHandle;
			this.ReadParameters.ParentHandle = parentHandle;
		}
	}
}
