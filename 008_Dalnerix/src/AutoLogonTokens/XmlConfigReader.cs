/*
 * Supplies logging configuration sections by reading an XML file and handing the selected node to
 * the logging library's section handler.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Web;
using System.Xml;
using App.Strings;
using Common.Logging;
using Common.Logging.Configuration;

namespace AutoLogonTokens
{
    internal class XmlConfigReader : IConfigurationReader
    {
        private readonly string pathToConfig;
        public XmlConfigReader(String pathToConfig)
        {
            this.pathToConfig = pathToConfig;
        }

        #region Implementation of IConfigurationReader

        public Object GetSection(String sectionName)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            // The file is loaded again on every call, and because XmlResolver is null, external
            // resources it references are not fetched.
            doc.Load(this.pathToConfig);

            XmlNode section = doc.SelectSingleNode(StringDecoder.GetString12() + sectionName);

            return new ConfigurationSectionHandler().Create((LogSetting)null, null, section);
        }

        #endregion
    }
}
