/*
 * Filters log4net output by a configured level. A message is written only when the logger has Info
 * enabled and the message's level is not greater than logLevel, so lower enum values pass more
 * often.
 */
using System;
using log4net;

namespace Optima.Common.Helpers
{
    [System.Serializable]
    public class Log4netHelper
    {
        public LogInfoLevel logLevel;

        public Log4netHelper(LogInfoLevel _logLevel)
        {
            logLevel = LogInfoLevel.SuperDetail;
            logLevel = _logLevel;
        }

        public void Info(ILog _log, [System.ComponentModel.Localizable(false)] string _msg, LogInfoLevel _infoLevel)
        {
            if (_log.IsInfoEnabled && _infoLevel <= logLevel)
            {
                _log.Info(_msg);
            }
        }

        public void Error(ILog _log, [System.ComponentModel.Localizable(false)] String _msg, LogInfoLevel _infoLevel = LogInfoLevel.General, Exception _ex = null)
        {
            // Errors use the same Info-enabled check and the same level filter, and _ex may be
            // null.
            if (_log.IsInfoEnabled && _infoLevel <= logLevel)
            {
                _log.Error(_msg, _ex);
            }
        }
    }
}
