/*
 * Plugs environment reporting into the shared logging base: the report is built without an Optima
 * context and logged at fatal level.
 */
using System;
using Optima.Common.Logic;
using Optima.Common.Logic.Log;

namespace Optima.Common.View.WinForms.Log {
	public class LoggingHelper : LoggingHelperBase {
		public LoggingHelper(string fileName, FileLogLevel logLevel, Action finalizeOptima) : base(fileName, logLevel, finalizeOptima) {
		}

		protected override void LogEnvironmentInfo() {
			log.Fatal(EnvironmentInfo.GetEnvironmentInfo(true, (OptimaContext)null));
		}
	}
}
