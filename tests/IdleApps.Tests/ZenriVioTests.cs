/*
 * Drives ZenriVio's startup, database, logging, export, session, option and pipe code under Mono,
 * with the WpfTypes fixture letting its classes load. ZenriVio keeps its state in static
 * Variables, and xUnit runs the constructor before every test, so it resets silent mode, the
 * database flag, the main connection string and the shared lists each time. SQL Server paths are
 * tested only for failure, using noSqlServer. The MySQL test expects a live local server with a
 * matching account. Log assertions read the program's files through TestSupport.Log by a random
 * keyword.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MMLibD;
using Xunit;
using Variables = ZenriVio.Variables;

namespace IdleApps.Tests
{
    /// <summary> ZenriVio's jobs that need no SQL Server and no WPF. </summary>
    public class ZenriVioTests : IClassFixture<WpfTypes>
    {
        /// <summary>
        /// The password is left as {0} and filled in with string.Format, so one string serves both
        /// the right and the wrong password.
        /// </summary>
        private const string mysql = "Server=127.0.0.1;Port=3306;Database=idletest;Uid=idle;Pwd={0};SslMode=Disabled";
        /// <summary> No SQL Server listens on port 1 of this machine. </summary>
        private const string noSqlServer = "Server=127.0.0.1,1;Database=none;User Id=idle;Password=idle;Connect Timeout=2";

        public ZenriVioTests()
        {
            // Silent mode is on for every test; the one test that clears it restores it in
            // finally.
            Variables.runSilentRunDeep = true;
            Variables.databaseChecked = false;
            Variables.mainConnectionString = "";
            Variables.databases.Clear();
            Variables.startupOptions.Clear();
            Variables.appOptions.Clear();
            Variables.logMessageList.Clear();
        }

        private static string StartFile(string name, string databases)
        {
            // The file is written beside the tests under the given name plus .str. The driver
            // tests pass the same name as their keyword, and with no such file the driver stops at
            // MM2401.
            string file = Path.Combine(TestSupport.Folder, name + ".str");
            // Option1 has spaces around it and Option2 is only spaces, so the expected trimming
            // and dropping of blank options can be checked.
            File.WriteAllText(file, "{ \"Version\": 1, \"CompanyId\": 7, \"AccountPlan\": \"basic\", " +
                "\"Option1\": \" one \", \"Option2\": \"  \", \"Option3\": \"three\", \"Databases\": [ " + databases + " ] }");
            return file;
        }

        [Fact]
        public void TheStartFileFillsCompanyPlanOptionsAndDatabases()
        {
            Variables.startupFile = StartFile("startfile", 
                "{ \"Keyword\": \"batch\", \"AccessMethod\": \"sqlserver\", \"DatabasePurpose\": \"dev\", \"DatabaseName\": \"MMBatch\", \"ConnectionString\": \"first\" }, " +
                "{ \"Keyword\": \"main\", \"AccessMethod\": \"mysql\", \"DatabasePurpose\": \"Admin\", \"DatabaseName\": \"MMMain\", \"ConnectionString\": \"second\" }, " +
                "{ \"Keyword\": \"web\", \"AccessMethod\": \"web\", \"DatabasePurpose\": \"web\", \"DatabaseName\": \"site\" }");

            // Read fills the static Variables from the start file, and the assertions below check
            // what it derives.
            Assert.True(new ZenriVio.StartupLoadStartupFile().Read(1, out string failed, out string message, out string debug));
            Assert.Equal(7, Variables.companyId);
            Assert.Equal("basic", Variables.accountPlan);
            Assert.Equal("one", Variables.startupOption1);
            Assert.Equal(new[] { "one", "three" }, Variables.startupOptions);
            // Purposes are expected upper-cased, in file order.
            Assert.Equal(new[] { "DEV", "ADMIN", "WEB" }, Variables.databases.Select(d => d.DatabasePurpose));
            // The DEV database named MMBatch gets its formatted description in parentheses, while
            // the web entry is expected to get an empty one.
            Assert.Equal("(Development Batch Database)", Variables.databases[0].DescriptionFormatted);
            Assert.Equal("Administration Master Database", Variables.databases[1].DatabaseDescription);
            Assert.Equal("", Variables.databases[2].DescriptionFormatted);
            // The "main" entry wins over the first entry with a connection.
            Assert.Equal("second", Variables.mainConnectionString);
            // The main database name is expected from the same "main" entry that supplied the
            // connection string.
            Assert.Equal("MMMain", Variables.mainDatabaseName);
        }

        [Fact]
        public void AnUnknownPurposeOrAReaderErrorStopsTheStartFile()
        {
            var loader = new ZenriVio.StartupLoadStartupFile();
            Variables.startupFile = StartFile("badpurpose", "{ \"Keyword\": \"main\", \"DatabasePurpose\": \"test\" }");
            // A purpose the loader does not know stops it at MM2104.
            Assert.False(loader.Read(1, out string failed, out string message, out string debug));
            Assert.Equal("(MM2104)", failed);

            // A start file that does not exist gives the reader's code 2401, which is expected
            // both in failed and at the end of message, with detail in debug.
            Variables.startupFile = "nofile-" + Guid.NewGuid() + ".str";
            Assert.False(loader.Read(1, out failed, out message, out debug));
            Assert.Equal("(MM2401)", failed);
            Assert.EndsWith("(MM2401)", message);
            Assert.NotEqual("", debug);
        }

        [Fact]
        public void TheServiceDriverStopsOnAMissingStartFile()
        {
            string keyword = "nostart" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // No start file exists for this random keyword, so the driver is expected to stop at
            // the start file, log why and return the failure in its result.
            var result = new ZenriVio.StartupApplicationServiceDriver().LetsGo("PelleLio", keyword, 1, 1);

            Assert.False(result.ReturnStatus);
            Assert.Equal("(MM2401)", result.FailedLocation);
            Assert.Equal("Start file is in error cannot continue!", result.FailedMessage);
            Assert.Contains("Start file is in error cannot continue!", TestSupport.Log(keyword));
        }

        [Fact]
        public void TheServiceDriverStopsWhenTheSqlServerDatabaseIsNotThere()
        {
            string keyword = "nodb" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The start file names a main SQL Server database at the unreachable address, so
            // loading succeeds and the database check that follows fails.
            StartFile(keyword, "{ \"Keyword\": \"main\", \"AccessMethod\": \"sqlserver\", \"DatabasePurpose\": \"DEV\", \"ConnectionString\": \"" + noSqlServer + "\" }");
            var result = new ZenriVio.StartupApplicationServiceDriver().LetsGo("PelleLio", keyword, 1, 1);

            Assert.False(result.ReturnStatus);
            // The failed check is expected at (MM2301)-(1), with databaseChecked still false
            // afterwards.
            Assert.Equal("(MM2301)-(1)", result.FailedLocation);
            Assert.False(Variables.databaseChecked);
            string log = TestSupport.Log(keyword);
            Assert.Contains("Start file loaded successfully", log);
            Assert.Contains("The Database is not available", log);
            Assert.Contains("SQL Database error (MM2301)", log);
        }

        [Fact]
        public void CheckMySQLDatabaseAnswersForTheLiveServerOnly()
        {
            string keyword = TestSupport.NewLog("mysql");
            // The second argument decides whether a failure is logged: with true the wrong
            // password fails quietly, and with false it writes "The Database is not available".
            Assert.True(ZenriVio.DBFunctions.CheckMySQLDatabase(string.Format(mysql, "idlepass"), false));
            Assert.False(ZenriVio.DBFunctions.CheckMySQLDatabase(string.Format(mysql, "wrong"), true));
            Assert.DoesNotContain("The Database is not available", TestSupport.Log(keyword));
            Assert.False(ZenriVio.DBFunctions.CheckMySQLDatabase(string.Format(mysql, "wrong"), false));
            Assert.Contains("The Database is not available", TestSupport.Log(keyword));
        }

        [Fact]
        public void CheckDatabaseIsFalseWhenNoSqlServerAnswers()
        {
            // The two-second connect timeout in noSqlServer keeps this failure short.
            Assert.False(ZenriVio.DBFunctions.CheckDatabase(noSqlServer, true));
        }

        /// <summary>
        /// ADMIN with MMMain gives the master description, and PROD gives Production whatever the
        /// name. MM with MMHistory gives the history description, and MM with any other name gives
        /// an empty string.
        /// </summary>
        [Theory]
        [InlineData("ADMIN", "MMMain", "Administration Master Database")]
        [InlineData("PROD", "other", "Production")]
        [InlineData("MM", "MMHistory", "History Database")]
        [InlineData("MM", "other", "")]
        public void TheDescriptionJoinsPurposeAndName(string purpose, string name, string description)
        {
            Assert.Equal(description, ZenriVio.DBFunctions.GetDBDescription(purpose, name));
        }

        [Fact]
        public void TheConnectionStringIsFoundByKeywordAndPurpose()
        {
            Variables.databases.Add(new MMLibD.DatabaseModel { Keyword = "main", DatabasePurpose = "DEV", ConnectionString = "dev" });
            Variables.databases.Add(new MMLibD.DatabaseModel { Keyword = "main", DatabasePurpose = "PROD", ConnectionString = "prod" });

            // With no purpose given, the DEV entry is expected; naming PROD picks the other entry,
            // and an unknown keyword gives an empty string.
            Assert.Equal("dev", ZenriVio.DBFunctions.GetConnectionString("main"));
            Assert.Equal("prod", ZenriVio.DBFunctions.GetConnectionString("main", "PROD"));
            Assert.Equal("", ZenriVio.DBFunctions.GetConnectionString("gold"));
        }

        [Fact]
        public void BeforeTheDatabaseIsCheckedAMessageGoesOnceToTheActivityLog()
        {
            string keyword = TestSupport.NewLog("message");
            var model = new LogMessageModel { Location = "Here", SubLocation = "There", Message = "something failed", SystemOnlyInd = true };
            // The same message goes in twice, yet the test expects it in the log only once while
            // databaseChecked is false, as the constructor set it.
            ZenriVio.LogMessage.Log(model);
            ZenriVio.LogMessage.Log(model);

            string log = TestSupport.Log(keyword);
            Assert.Contains("Exception @ Here and There (sys)", log);
            // Counts the log lines that end in the message text; a second copy would fail
            // Assert.Single.
            Assert.Single(log.Split('\n'), line => line.EndsWith("something failed"));

            // A message over 4000 characters is cut, and shows no dialog outside silent mode.
            Variables.runSilentRunDeep = false;
            // A message of 4001 characters goes in, and the log is expected to hold a run of 4000
            // of them but never 4001.
            try { ZenriVio.LogMessage.Log(new LogMessageModel { Location = "Here", Message = new string('x', 4001) }); }
            finally { Variables.runSilentRunDeep = true; }
            log = TestSupport.Log(keyword);
            Assert.Contains(new string('x', 4000), log);
            Assert.DoesNotContain(new string('x', 4001), log);
        }

        [Fact]
        public void ExportedRowsAreQuotedAndPadded()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            var export = new ZenriVio.ExportToCSV();
            Assert.True(export.Start("CSV", file));
            // Each field is expected in quotes with inner quotes doubled, and an empty field as
            // nothing between commas. A row with fewer values than the column count is padded: two
            // values in four columns end in two commas.
            Assert.True(export.DataRow(4, new[] { "a", "say \"hi\"", "", "d" }));
            Assert.True(export.DataRow(4, new[] { "x", "y" }));
            Assert.True(export.End());

            Assert.Equal(new[] { "\"a\",\"say \"\"hi\"\"\",,\"d\"", "\"x\",\"y\",," }, File.ReadAllLines(file));
        }

        [Fact]
        public void AnExportStartsOnceAndOnlyAsCSV()
        {
            string keyword = TestSupport.NewLog("export");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            var export = new ZenriVio.ExportToCSV();
            Assert.True(export.Start("CSV", file));
            // A second Start on an open export fails and logs that writing already started; after
            // End, a type other than CSV fails as a configuration error.
            Assert.False(export.Start("CSV", file));
            export.End();
            Assert.False(export.Start("XLSX", file));

            string log = TestSupport.Log(keyword);
            Assert.Contains("CSV writing already started!", log);
            Assert.Contains("CSV configuration failed!", log);
        }

        [Fact]
        public void TheSessionIsIdentified()
        {
            // Machine, user and run session are blanked first, so the assertions see values that
            // Establish set and not values an earlier test left.
            Variables.machineName = Variables.currentUser = "";
            MMLibD.Variables.runSession = MMLibD.Constants.emptyDate;
            ZenriVio.SessionIdentification.Establish();

            Assert.Equal(Environment.MachineName, Variables.sessionCommon.MachineName);
            Assert.Contains(Environment.UserName, Variables.sessionCommon.CurrentUser);
            Assert.NotEqual(MMLibD.Constants.emptyDate, MMLibD.Variables.runSession);
            Assert.Equal(MMLibD.Variables.runSession, Variables.sessionCommon.RunSession);
        }

        [Fact]
        public void TheAccountAnswersOnlyItsOwnVersion()
        {
            // Asking for version 2 is expected to fail and leave MM2601 in the static AccountData;
            // version 1 succeeds.
            Assert.False(ZenriVio.Account.Get(2).ReturnStatus);
            Assert.Equal("(MM2601)", ZenriVio.Account.AccountData.FailedLocation);
            Assert.True(ZenriVio.Account.Get(1).ReturnStatus);
        }

        [Fact]
        public void TheVersionAndReleaseComeFromTheDate()
        {
            // The year becomes the version, and the release is the month plus the day divided by
            // 100: 5 July gives 7.05, shown as 07.05.
            Assert.Equal("Version 2024 Release 07.05", ZenriVio.Functions.VersionReleaseString(new DateTime(2024, 7, 5), out decimal version, out decimal release));
            Assert.Equal(2024m, version);
            Assert.Equal(7.05m, release);
        }

        [Fact]
        public void NotesBecomeFrequenciesRestsStayAndUnknownNotesDrop()
        {
            var song = new List<(int, int)>();
            // A4 maps to 440, an empty note is a rest kept as -1 with its duration, and H4, not a
            // known note, is dropped from the song.
            ZenriVio.SoundFunctions.LookupSong(new List<(string, int)> { ("A4", 100), ("", 200), ("H4", 300) }, ref song);

            Assert.Equal(new List<(int, int)> { (440, 100), (-1, 200) }, song);
            Assert.Equal(-1, ZenriVio.SoundFunctions.LookupSound("H4"));
        }

        [Fact]
        public void AnAppOptionIsFoundByKeywordSequenceAndExecutable()
        {
            Variables.appOptions.Add(new ApplicationOptionsModel { ExecutableId = 1, Keyword = "color", Sequence = 1, Value = "red" });
            Variables.appOptions.Add(new ApplicationOptionsModel { ExecutableId = 2, Keyword = "color", Sequence = 1, Value = "blue" });
            var options = new ZenriVio.UserAppOptionsReadWrite();

            // The numbers Find returns match the entries' positions in appOptions. With no
            // executable given, index 1, the executable 2 entry, is expected; with executable 1,
            // index 0 is expected. An unknown sequence gives -1 and an empty value.
            Assert.Equal(1, options.Find("color", 1, out string value));
            Assert.Equal("blue", value);
            Assert.Equal(0, options.Find("color", 1, out value, 1));
            Assert.Equal("red", value);
            Assert.Equal(-1, options.Find("color", 2, out value));
            Assert.Equal("", value);
        }

        [Fact]
        public void OtherRunSettingsRefuseReservedKeysAndUpdateExistingOnes()
        {
            // otherUserConfig is static, so it is cleared before the test stores anything.
            RunConfig.otherUserConfig.Clear();
            var config = new ZenriVio.UserRunConfig();
            // WindowTop is expected to be refused as a reserved key. " Theme " is stored trimmed,
            // and the later Theme updates that entry instead of adding a second one.
            config.StoreOther("WindowTop", "5");
            config.StoreOther(" Theme ", "dark");
            config.StoreOther("Theme", "light");

            Assert.Equal(new[] { "Theme=light" }, RunConfig.otherUserConfig.Select(c => c.Keyword + "=" + c.Value));
        }

        [Fact]
        public void TheNamedPipeWriterSendsALine()
        {
            // NamedPipeReadWrite.Read asks for NumberOfServerInstances, which Mono does not have
            // on this platform, so a plain client reads here.
            string pipe = "idletest" + Guid.NewGuid().ToString("N");
            var writer = new ZenriVio.NamedPipeReadWrite(pipe, "", out string message);
            bool written = false;
            // Write runs on its own thread because a pipe server blocks until the client below
            // connects.
            var thread = new Thread(() => written = writer.Write("hello pipe", out _));
            thread.Start();
            // The pause gives the writer time to create the pipe before the client connects;
            // Connect still waits up to five seconds.
            Thread.Sleep(300);

            using (var client = new System.IO.Pipes.NamedPipeClientStream(".", pipe, System.IO.Pipes.PipeDirection.In))
            {
                client.Connect(5000);
                Assert.Equal("hello pipe", new StreamReader(client).ReadLine());
            }
            thread.Join();
            Assert.True(written);
        }

        [Fact]
        public void WithoutSqlServerPreferencesAndOptionsFailAndSayWhy()
        {
            string keyword = TestSupport.NewLog("nosql");
            // The main connection points at the unreachable server, so reading preferences and
            // saving an option both fail. The failed save is expected to leave appOptions empty
            // and to log both failures with their locations.
            Variables.mainConnectionString = noSqlServer;
            var preferences = new List<ZenriVio.PreferencesModel>();

            Assert.False(new ZenriVio.UserPreferencesReadWrite().ReadStart(ref preferences, out string message));
            Assert.NotEqual("", message);
            Assert.False(new ZenriVio.UserAppOptionsReadWrite().Save("color", 1, "red", out message));
            Assert.Equal("Saving of this option failed!", message);
            Assert.Empty(Variables.appOptions);

            string log = TestSupport.Log(keyword);
            Assert.Contains("Exception @ UserPreferencesReadWrite-LoadFromDefault", log);
            Assert.Contains("Exception @ UserAppOptionsReadWrite", log);
        }
    }
}
