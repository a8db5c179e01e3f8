/*
 * Checks the quoted command line that UpdaterProcessArgumentsBuilder.Build produces for the
 * updater process.
 */
using AlbeRio;
using Xunit;

namespace MilaTo.Tests
{
    public class UpdaterArgumentsTests
    {
        [Fact]
        public void Build_adds_process_values_and_joins_original_arguments()
        {
            // Every value comes out quoted. The second flag, true here, becomes "1" after the
            // start arguments. The first original argument, the program, is dropped, and the rest
            // are joined with a space into one value.
            var line = UpdaterProcessArgumentsBuilder.Build("XL", @"C:\tmp\setup.exe", @"C:\app", @"C:\app\MilaTo.exe",
                "--silent", false, true, false, "MilaTo", 42, new[] { "MilaTo.exe", "a", "b" });

            Assert.Equal("\"XL\" \"C:\\tmp\\setup.exe\" \"C:\\app\" \"C:\\app\\MilaTo.exe\" \"--silent\" \"1\" \"MilaTo\" \"42\" \"a b\"", line);
        }

        [Fact]
        public void Build_marks_required_exit_without_arguments_and_keeps_restart_flag_slot()
        {
            // Blank start arguments are replaced by a marker, and the second flag, false, gives
            // "0". With only the program name in the original arguments, the joined value is
            // empty, followed by a final "0".
            var line = UpdaterProcessArgumentsBuilder.Build("XL", "i", "u", "s", " ", true, false, true, "P", 7, new[] { "P.exe" });

            Assert.Equal("\"XL\" \"i\" \"u\" \"s\" \"__TALDERIX_NO_START_ARGUMENTS__\" \"0\" \"P\" \"7\" \"__TALDERIX_REQUIRE_CURRENT_PROCESS_EXIT__\" \"\" \"0\"", line);
            // With null start arguments and all flags false, the line stops after the first four
            // values.
            Assert.Equal("\"XL\" \"i\" \"u\" \"s\"", UpdaterProcessArgumentsBuilder.Build("XL", "i", "u", "s", null, false, false, false, "P", 7, null));
        }
    }
}
