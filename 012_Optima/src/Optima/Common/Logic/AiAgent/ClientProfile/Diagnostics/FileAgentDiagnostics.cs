/*
 * Persists each AgentDiagnosticRecord as indented JSON under directory/agent, named by timestamp
 * and outcome, then deletes all but the newest files in that subdirectory. Any exception is logged
 * as a warning and swallowed. Record writes whatever it is given; RecordSuccessfulRuns is only
 * exposed for callers to consult.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Diagnostics
{
    /// <summary>
    /// Writes one JSON bundle per agent run into a per-agent subdirectory of a
    /// local directory and keeps only the newest bundles.
    /// </summary>
    public sealed class FileAgentDiagnostics : IAgentDiagnostics
    {
        /// <summary>
        /// Null members are left out, so a Failed bundle has no Input, Request or Response keys.
        /// </summary>
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore,
        };

        private readonly string _directory;
        private readonly ILogger _logger;
        private readonly bool _recordSuccessfulRuns;
        private readonly int _filesToKeep;

        public FileAgentDiagnostics(string directory, bool recordSuccessfulRuns, int filesToKeep,
            ILogger<FileAgentDiagnostics> logger = null)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _recordSuccessfulRuns = recordSuccessfulRuns;
            // Zero or negative counts fall back to keeping 20 bundles.
            _filesToKeep = filesToKeep > 0 ? filesToKeep : 20;
            _logger = logger ?? NullLogger<FileAgentDiagnostics>.Instance;
        }

        public bool RecordSuccessfulRuns => _recordSuccessfulRuns;
        public int FilesToKeep => _filesToKeep;

        /// <summary>Full path of the last written bundle.</summary>
        public string LastFilePath { get; private set; }

        public void Record(AgentDiagnosticRecord record)
        {
            try
            {
                string agentDirectory = Path.Combine(_directory, Sanitise(record.Agent));
                Directory.CreateDirectory(agentDirectory);

                // Fixed-width timestamp fields come first, so ordinal name order matches
                // chronological order, which pruning relies on.
                string fileName = record.CreatedAt.ToString("yyyyMMdd-HHmmss-fff") + "-" + Sanitise(record.Outcome) + ".json";
                string path = Path.Combine(agentDirectory, fileName);
                File.WriteAllText(path, JsonConvert.SerializeObject(record, SerializerSettings), new UTF8Encoding(false));
                LastFilePath = path;
                // Pruning runs after the write, so the new bundle counts toward the kept total.
                PruneOldFiles(agentDirectory);
            }
            catch (Exception ex)
            {
                // A diagnostics failure must never break the report itself.
                _logger.LogWarning(ex, "AI agents: could not write diagnostic bundle for agent {Agent}", record.Agent);
            }
        }

        private static string Sanitise(string value)
        {
            char[] invalid = Path.GetInvalidFileNameChars();
            string safe = new string((value ?? string.Empty).Select(c => invalid.Contains(c) ? '_' : c).ToArray());
            // Null becomes "unknown", and invalid file-name characters become underscores, so
            // "a/b" turns into "a_b".
            return string.IsNullOrWhiteSpace(safe) ? "unknown" : safe;
        }

        private void PruneOldFiles(string agentDirectory)
        {
            // Sorts newest first by name, and Skip keeps the first FilesToKeep: with 20 kept and
            // 23 files, the three oldest are deleted. Every *.json file in the folder counts, not
            // only the ones this class wrote.
            foreach (FileInfo old in new DirectoryInfo(agentDirectory).GetFiles("*.json")
                .OrderByDescending(f => f.Name, StringComparer.Ordinal).Skip(_filesToKeep))
            {
                old.Delete();
            }
        }
    }
}
