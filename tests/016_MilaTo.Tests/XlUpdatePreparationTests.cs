/*
 * Checks that when the database named by the sample instance cannot be reached, update preparation
 * refuses to start services and applying it updates only the files, with a warning.
 */
using log4net;
using MilaTo.ServiceBase;
using MilaTo.ServiceXL;
using Xunit;

namespace MilaTo.Tests
{
    public class XlUpdatePreparationTests
    {
        [Fact]
        public void Unreachable_database_gives_a_files_only_update()
        {
            var log = LogManager.GetLogger(typeof(XlUpdatePreparationTests));

            // the sample instance names a SQL server on a closed local port
            var preparation = XlUpdatePreparation.Prepare(Samples.Instance, Samples.Package, log);

            // Preparation has already found the database unreachable, so the services must not be
            // started.
            Assert.False(preparation.CanStartServices);
            var result = preparation.Apply(Samples.Instance, log);
            // The warning text is matched as a substring, so wording added around it does not
            // break the test.
            Assert.Equal(InstanceUpdateStatus.FilesOnly, result.Status);
            Assert.Contains("WS i loader nie zostały uruchomione", result.Warning);
        }
    }
}
