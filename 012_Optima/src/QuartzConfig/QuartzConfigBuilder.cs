/*
 * Fluent builder that collects Quartz scheduler settings in a NameValueCollection. Each With call
 * overwrites its key and returns the builder. Build returns the same live collection, so later
 * With calls still change it.
 */
using System.Collections.Specialized;

namespace QuartzConfig
{
    internal class QuartzConfigBuilder
    {
        private readonly NameValueCollection properties = new NameValueCollection();

        public QuartzConfigBuilder WithThreadCount(int threadCount)
        {
            properties["quartz.threadPool.threadCount"] = threadCount.ToString();
            return this;
        }

        public QuartzConfigBuilder WithInstanceName(string instanceName)
        {
            properties["quartz.scheduler.instanceName"] = instanceName;
            return this;
        }

        public NameValueCollection Build()
        {
            return properties;
        }
    }
}
