/*
 * Exercises activity logging, start-file reading, line wrapping and the SpinOffs launcher through
 * their public calls, checking the files and values each one leaves behind. The logging tests
 * share static state in MMLibL.Variables and Constants, so each test begins with
 * TestSupport.NewLog. NewLog ends the open run and gives the program a fresh random keyword. Log
 * files are then found in the Logs folder beside the test assembly by that keyword followed by an
 * underscore. A test that changes a shared setting, such as the file count limit or the named log
 * file, puts it back before it ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using MMLibD;
using MMLibJ;
using MMLibL;
using Xunit;

namespace IdleApps.Tests
{
    public class LogToFileTests
    {
        [Fact]
        public void ARunLogsItsStartLinesAndEnd()
        {
            // NewLog ends whatever run an earlier test left open, so the three calls below make up
            // the whole of this run's file.
            string keyword = TestSupport.NewLog("run");
            LogToFile.LogStart();
            LogToFile.LogActivity("first step");
            LogToFile.LogEnd(3);

            // The keyword carries a random suffix, so the pattern matches only this run's files;
            // Assert.Single expects LogStart, LogActivity and LogEnd all to write into one file.
            string[] files = Directory.GetFiles(Path.Combine(TestSupport.Folder, "Logs"), keyword + "_*.log");
            Assert.Single(files);
            string[] lines = File.ReadAllLines(files[0]);
            Assert.Equal(3, lines.Length);
            Assert.EndsWith("started", lines[0]);
            Assert.EndsWith("  first step", lines[1]);
            Assert.EndsWith("exit code 3", lines[2]);
            // The pattern fixes the line's prefix: a four-digit year, month and day, the time with
            // three digits of milliseconds, then two spaces before the text.
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}  ", lines[1]);
        }

        [Fact]
        public void TheFirstActivityWithoutLogStartStartsTheLog()
        {
            string keyword = TestSupport.NewLog("nostart");
            // No LogStart is called after NewLog, so the test expects LogActivity to open the run
            // itself and write a line containing "started".
            LogToFile.LogActivity("closing without a start");

            Assert.Contains("started", TestSupport.Log(keyword));
            Assert.Contains("closing without a start", TestSupport.Log(keyword));
        }

        [Fact]
        public void OnlyTheNewestLogsOfTheProgramAreKept()
        {
            string keyword = TestSupport.NewLog("keep");
            string other = TestSupport.NewLog("other");
            // The current keyword is still "other" at this point, so this run leaves a file of
            // another program in the same folder; the last assertion expects the limit to spare
            // that file.
            LogToFile.LogStart();
            MMLibL.Variables.executableKeyword = keyword;
            int limit = MMLibL.Constants.logFileCountLimit;
            // The limit is a static value that every test shares, so it is lowered only inside try
            // and restored in finally, even if a run throws.
            MMLibL.Constants.logFileCountLimit = 3;
            try
            {
                // Five runs against a limit of 3: runs 1 and 2 are expected to lose their files
                // and runs 3 to 5 to keep theirs, which the assertions check by the text each run
                // wrote.
                for (int run = 1; run <= 5; run++)
                {
                    LogToFile.LogStart();
                    LogToFile.LogActivity("run " + run);
                    // The short pause keeps consecutive runs from starting at the same moment.
                    Thread.Sleep(5);
                }
            }
            finally
            {
                MMLibL.Constants.logFileCountLimit = limit;
            }

            string log = TestSupport.Log(keyword);
            Assert.Equal(3, Directory.GetFiles(Path.Combine(TestSupport.Folder, "Logs"), keyword + "_*.log").Length);
            Assert.DoesNotContain("run 2", log);
            Assert.Contains("run 3", log);
            Assert.Contains("run 5", log);
            // Log returns an empty string when no file matches, so a non-empty result shows that
            // the other program's log survived the pruning.
            Assert.NotEqual("", TestSupport.Log(other));
        }

        [Fact]
        public void ALogFileNamedOnTheCommandLineTakesTheRunsLines()
        {
            TestSupport.NewLog("named");
            // The random part keeps the name unique, and logExt supplies the extension the library
            // gives log files.
            string name = "named" + Guid.NewGuid().ToString("N").Substring(0, 8) + MMLibL.Constants.logExt;
            // logFile names the file this activity goes to, and the test expects it in the Logs
            // folder; logFile is cleared right after so that later runs are named by keyword
            // again.
            MMLibL.Variables.logFile = name;
            LogToFile.LogActivity("to the named file");
            MMLibL.Variables.logFile = "";

            Assert.Contains("to the named file", File.ReadAllText(Path.Combine(TestSupport.Folder, "Logs", name)));
        }
    }

    public class StartupReadFileTests
    {
        private static string Write(string content)
        {
            // Each call writes a new randomly named file in the temp folder, so no two tests share
            // a start file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".str");
            File.WriteAllText(file, content);
            return file;
        }

        [Fact]
        public void AGoodFileGivesItsFieldsAndDatabasesInOrder()
        {
            string file = Write("{ \"Version\": 1, \"CompanyId\": 7, \"AccountPlan\": \"basic\", \"Option2\": \"two\", " +
                "\"Databases\": [ { \"Keyword\": \"main\", \"DatabaseName\": \"MMMain\" }, { \"Keyword\": \"gold\" } ] }");

            // The file's Version matches the 1 passed to Read, and it lists two databases, the
            // second with only a keyword.
            Assert.True(new StartupReadFile().Read(1, file, out StartupFileModel model, out List<MMLibJ.DatabaseModel> databases));
            Assert.True(model.startupSuccess);
            Assert.Equal(0, model.ErrorCode);
            Assert.Equal(7, model.CompanyId);
            Assert.Equal("basic", model.AccountPlan);
            // Option1 is absent from the file, and the model is expected to hold an empty string
            // for it, not null.
            Assert.Equal("", model.Option1);
            Assert.Equal("two", model.Option2);
            Assert.Equal(new[] { "main", "gold" }, databases.Select(d => d.Keyword));
            // Ix is expected to number the databases from zero in the order they appear in the
            // file.
            Assert.Equal(new[] { 0, 1 }, databases.Select(d => d.Ix));
        }

        [Fact]
        public void EachReadErrorHasItsOwnCode()
        {
            var reader = new StartupReadFile();
            var codes = new List<int>();
            // Three failing inputs in turn: a path that does not exist, text that is not JSON, and
            // valid JSON holding only Version 2. Each must fail with a debug message and an empty
            // database list.
            foreach (string file in new[] { Path.Combine(Path.GetTempPath(), "none-" + Guid.NewGuid() + ".str"), Write("{ not json"), Write("{ \"Version\": 2 }") })
            {
                Assert.False(reader.Read(1, file, out StartupFileModel model, out List<MMLibJ.DatabaseModel> databases));
                Assert.False(model.startupSuccess);
                Assert.NotEqual("", model.DebugMsg);
                Assert.Empty(databases);
                codes.Add(model.ErrorCode);
            }
            // The codes are expected in input order: 2401 for the missing file, 2402 for the
            // unparsable text, 2403 for the version-2 file.
            Assert.Equal(new[] { 2401, 2402, 2403 }, codes);
        }
    }

    public class StringingTests
    {
        /// <summary>
        /// "one two three" at width 7 keeps "one two" (seven characters) and moves "three" to the
        /// next line. "abcdefghij" has no space, so it is cut every four characters into "abcd",
        /// "efgh" and "ij" ahead of "kl". Empty input gives one empty line, and a line exactly as
        /// long as the width stays whole.
        /// </summary>
        [Theory]
        [InlineData("one two three", 7, new[] { "one two", "three" })]
        [InlineData("abcdefghij kl", 4, new[] { "abcd", "efgh", "ij", "kl" })]
        [InlineData("", 10, new[] { "" })]
        [InlineData("fits exactly", 12, new[] { "fits exactly" })]
        public void LinesAreCutAtSpacesAndLongWordsAtTheWidth(string line, int width, string[] pieces)
        {
            Assert.Equal(pieces, Stringing.StringSplitWrap(line, width));
        }
    }

    public class SpinOffsTests
    {
        /// <summary> A small executable of the test's own, standing in for an installed app. </summary>
        private static string InstallApp(string name)
        {
            string file = Path.Combine(TestSupport.Folder, name + ".exe");
            // The fake app is a shell script given an .exe name. It writes its arguments to a file
            // named after itself with .args added, then replaces itself with a 60-second sleep, so
            // a live process is left to kill.
            File.WriteAllText(file, "#!/bin/sh\necho \"$@\" > \"$0.args\"\nexec sleep 60\n");
            // The script needs its execute bit before it can start, and WaitForExit makes sure
            // chmod has finished first.
            Process.Start("chmod", "+x \"" + file + "\"").WaitForExit();
            return file;
        }

        [Fact]
        public void AnAppBesideTheLauncherStartsWithItsParametersAndIsKilled()
        {
            string file = InstallApp("spinapp");
            // A .args file left by an earlier run is removed, so the wait below sees only what
            // this start writes.
            File.Delete(file + ".args");
            var spin = new SpinOffs();

            // The keyword is given in mixed case while the file name is lower case; the message is
            // expected to name the app, and verbose is shown if the assertion fails.
            Assert.True(spin.SpinMine("SpinApp", "7 30 beep", out string message, out string verbose), verbose);
            Assert.Contains("spinapp", message);
            // Polls up to 100 times 50 ms, about five seconds, until the script has written a
            // non-empty .args file, because the app runs in a separate process.
            for (int wait = 0; wait < 100 && !(File.Exists(file + ".args") && new FileInfo(file + ".args").Length > 0); wait++)
                Thread.Sleep(50);
            Assert.Equal("7 30 beep", File.ReadAllText(file + ".args").Trim());

            // The first Kill ends the sleeping process; a second Kill is still expected to return
            // true and report that the process already ended.
            Assert.True(spin.Kill(out message, out verbose));
            Assert.Contains("stopped", message);
            Assert.True(spin.Kill(out message, out verbose));
            Assert.Contains("already ended", message);
        }

        [Fact]
        public void AnAppThatIsNotInstalledDoesNotStart()
        {
            var spin = new SpinOffs();
            // No file of that name lies beside the launcher, so the start is refused with "not
            // installed" and verbose stays empty.
            Assert.False(spin.SpinMine("notinstalled", "", out string message, out string verbose));
            Assert.Contains("not installed", message);
            Assert.Equal("", verbose);
        }

        [Fact]
        public void KillBeforeAnyStartFails()
        {
            // A fresh SpinOffs has started nothing, so Kill returns false and says so.
            Assert.False(new SpinOffs().Kill(out string message, out string verbose));
            Assert.Contains("not started", message);
        }
    }
}
