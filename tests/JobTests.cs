/*
 * Drives the main window end to end against the native library. Each test opens the engine, picks
 * a test in the list, types parameter values and clicks Run. It then checks both the lines added
 * to the results box and the calls the library recorded in a trace file. The TESTENGINE_TRACE and
 * TESTENGINE_OLD_CHIP environment variables pick that file and the chip the library behaves as.
 * The environment, Test.engine and the open windows are process-wide, hence the assembly-level
 * switch that stops xUnit running tests in parallel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlueTest3
{
    /// <summary>
    /// The jobs of the program, each run from the main window on the stand-in library, as a user
    /// runs them: select a test, enter its parameters, press Run and read the results.
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own temporary file, which
        /// trace() reads back.
        /// </summary>
        private readonly string tracePath = Path.GetTempFileName();
        /// <summary>
        /// Stays null until start runs, which lets Dispose skip closing an engine it never opened.
        /// </summary>
        private MainForm form;

        /// <summary>
        /// Opens the engine as Program.Main does and creates the main window.
        /// </summary>
        private void start(bool oldChip = false)
        {
            // Both variables are set before the Engine opens; null removes the old-chip variable
            // so an earlier test's setting does not carry over.
            Environment.SetEnvironmentVariable("TESTENGINE_TRACE", tracePath);
            Environment.SetEnvironmentVariable("TESTENGINE_OLD_CHIP", oldChip ? "1" : null);
            Test.engine = new Engine();
            Assert.True(Test.engine.openEngine("COM1"));
            form = new MainForm();
            form.Show();
        }

        public void Dispose()
        {
            // The entry-point test never calls start, because Main opens and closes its own
            // engine.
            if (form != null)
            {
                form.Close();
                Test.engine.closeEngine();
            }
            // Deleting the file also clears the trace between the two phases of tests that call
            // Dispose and then start again.
            File.Delete(tracePath);
        }

        private T find<T>(string name) where T : Control
        {
            // Searches all nested controls; Single throws when the name matches none or more than
            // one, so control names must be unique in the window.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Selects the offered test with the Id, enters the values, presses Run and returns the
        /// lines that it added to the results.
        /// </summary>
        private string[] run(int id, params string[] values)
        {
            ListBox tests = find<ListBox>("tests");
            // Single also fails the test when no offered test has the Id.
            tests.SelectedItem = tests.Items.Cast<Test>().Single(test => test.Id == id);
            // Only the first values.Length boxes are set; the rest keep what the window put there
            // for the selected test, as run(45) with no values shows.
            for (int i = 0; i < values.Length; i++)
            {
                find<TextBox>("param" + i).Text = values[i];
            }
            RichTextBox results = find<RichTextBox>("results");
            // Remembering the length before the click separates the lines this run adds from those
            // of earlier runs in the same window.
            int before = results.TextLength;
            find<Button>("run").PerformClick();
            // RichTextBox separates lines with \n; empty entries are dropped, so blank lines never
            // reach the assertions.
            return results.Text.Substring(before).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private string[] trace()
        {
            return File.ReadAllLines(tracePath);
        }

        /// <summary>
        /// Acts on the next window that opens while the caller waits, then closes it.
        /// </summary>
        private static void whenWindowOpens(Action<Form> act)
        {
            // A snapshot of the windows already open, so the first form missing from it is the new
            // one.
            Form[] open = Application.OpenForms.Cast<Form>().ToArray();
            // A Windows Forms timer ticks on the UI thread through the message loop, so it fires
            // only while the caller is inside a loop such as a modal dialog or Application.Run.
            // Closing the window then ends that loop and hands control back.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(opened => !open.Contains(opened));
                if (window != null)
                {
                    // Stopped first so that each call handles just one window.
                    timer.Stop();
                    act(window);
                    window.Close();
                }
            };
            timer.Start();
        }

        [Fact]
        public void startOffersTheEnabledTestsInIdOrderAndRefusesAnEmptyPort()
        {
            Environment.SetEnvironmentVariable("TESTENGINE_TRACE", tracePath);
            Environment.SetEnvironmentVariable("TESTENGINE_OLD_CHIP", null);
            // Invoked through reflection so that the program's own entry point opens and closes
            // the engine.
            var main = typeof(MainForm).Assembly.EntryPoint;
            Test[] offered = null;
            // Main does not return while its window is open, so the handler captures the offered
            // list, and closing the window lets Main return.
            whenWindowOpens(window => offered = ((ListBox)window.Controls.Find("tests", true).Single()).Items.Cast<Test>().ToArray());

            // Exit code 0 for a good port; the trace must begin with a nonzero handle from open
            // and end with a close returning 1.
            Assert.Equal(0, main.Invoke(null, new object[] { new[] { "COM7" } }));
            // Ids must come in ascending order, listing only the tests enabled for this chip, and
            // the 32-bit PIO test is among them.
            Assert.Equal(new[] { 10, 11, 12, 23, 24, 27, 28, 29, 30, 32, 33, 35, 39, 41, 42, 43, 45, 48, 49, 51, 53, 54, 55, 56, 57, 58, 61, 66 },
                offered.Select(test => test.Id));
            Assert.Contains(offered, test => test is setPIOTest32);
            Assert.Matches(@"^openTestEngine\(COM7\) = [1-9]", trace().First());
            Assert.Matches(@"^closeTestEngine\(\d+\) = 1$", trace().Last());

            bool refused = false;
            whenWindowOpens(window => refused = true);
            // An empty port makes Main show a window and return 1.
            Assert.Equal(1, main.Invoke(null, new object[] { new[] { "" } }));
            Assert.True(refused);
        }

        [Fact]
        public void parametersAreShownInTheirTextFormsAndABadEntryRunsNothing()
        {
            start();
            // Running with no values shows the defaults the window gives test 45, in bin form.
            run(45);
            Assert.Equal("1111111111111111", find<TextBox>("param0").Text);
            Assert.Equal("0111111111111111", find<TextBox>("param4").Text);

            // A negative upper word is refused before any library call is made, and the message is
            // written in red.
            Assert.Equal(new[] { "CFG BIT ERR: invalid value '-1' for upper word of unit32" }, run(24, "-1", "27136", "0"));
            Assert.DoesNotContain(trace(), line => line.StartsWith("radiotestCfgBitError"));
            RichTextBox results = find<RichTextBox>("results");
            // Selecting three characters of the message lets SelectionColor report the colour they
            // were written in.
            results.Select(results.Text.IndexOf("CFG BIT ERR"), 3);
            Assert.Equal(Color.Red.ToArgb(), results.SelectionColor.ToArgb());
        }

        [Theory]
        [InlineData(10, new string[0], "radiotestDeepSleep()", "Radio Test Deep Sleep passed")]
        [InlineData(11, new[] { "2" }, "radiotestPcmLb(2)", "Radio Test PCM LB passed")]
        [InlineData(53, new[] { "2", "1" }, "radiotestPcmLbIf(2, 1)", "Radio Test PCM LB passed")]
        [InlineData(28, new[] { "3" }, "radiotestPcmExtLb(3)", "Radio Test PCM EXT LB passed")]
        [InlineData(55, new[] { "3", "1" }, "radiotestPcmExtLbIf(3, 1)", "Radio Test PCM EXT LB passed")]
        [InlineData(41, new[] { "1", "5", "-1" }, "radiotestPcmTone(1, 5, 65535)", "Radio Test PCM TONE passed")]
        [InlineData(54, new[] { "1", "5", "2", "1" }, "radiotestPcmToneIf(1, 5, 2, 1)", "Radio Test PCM TONE passed")]
        [InlineData(43, new[] { "3", "1" }, "radiotestPcmTimingIn(3, 1)", "Radio Test PCM TIMING IN passed")]
        [InlineData(56, new[] { "3", "1", "1" }, "radiotestPcmTimingInIf(3, 1, 1)", "Radio Test PCM TIMING IN passed")]
        [InlineData(51, new[] { "1", "2", "3", "2" }, "radiotestPcmToneStereo(1, 2, 3, 2)", "Radio Test PCM TONE STEREO passed")]
        [InlineData(48, new[] { "16000", "2" }, "radiotestStereoCodecLB(16000, 2)", "Radio Test Stereo Codec LB passed")]
        [InlineData(42, new string[0], "radiotestCtsRtsLb()", "Radio Test CTS/RTS LB passed")]
        [InlineData(23, new[] { "5", "17" }, "radiotestCfgPkt(5, 17)", "Radio Test CFG PKT passed")]
        [InlineData(24, new[] { "24", "27136", "1" }, "radiotestCfgBitError(1600000, 1)", "Radio Test CFG BIT ERR passed")]
        [InlineData(27, new[] { "-3" }, "radiotestCfgTxIf(-3)", "Radio Test CFG TX IF passed")]
        [InlineData(30, new[] { "6B", "C6", "0x967E" }, "radiotestCfgUapLap(0x6B, 0xC6967E)", "Radio Test CFG UAP/LAP passed")]
        [InlineData(32, new[] { "150" }, "radiotestCfgIqTrim(0x150)", "Radio Test CFG IQ TRIM passed")]
        [InlineData(33, new[] { "5" }, "radiotestCfgTxTrim(5)", "Radio Test CFG TX TRIM passed")]
        [InlineData(35, new[] { "9" }, "radiotestCfgLoLvl(9)", "Radio Test CFG LO LVL passed")]
        [InlineData(45, new[] { "1010101010101010", "1", "0", "0", "111111111111111" }, "radiotestCfgHoppingSeq(0xAAAA, 0x0001, 0x0000, 0x0000, 0x7FFF)", "Radio Test CFG HOPPING SEQ passed")]
        [InlineData(49, new[] { "-1" }, "radiotestCfgTxPaAtten(65535)", "Radio Test CFG TX PA ATTEN passed")]
        public void radioTestsSendTheEnteredValues(int id, string[] values, string call, string report)
        {
            // Each row names the call that must end the trace. Row 24 joins upper 24 and lower
            // 27136 into 24 * 65536 + 27136 = 1600000, row 30 joins C6 and 967E into 0xC6967E, and
            // -1 typed for a UInt16 argument arrives as 65535.
            start();
            Assert.Equal(new[] { report }, run(id, values));
            Assert.Equal(call + " = 1", trace().Last());
        }

        [Fact]
        public void crystalTrimRunsOnlyWhereTheChipHasTheKey()
        {
            start();
            // Test 29 calls the library only where the chip has the key; the old chip refuses it
            // without a call.
            Assert.Equal(new[] { "Radio Test CFG XTAL FTRIM passed" }, run(29, "1F"));
            Assert.Equal("radiotestCfgXtalFtrim(0x1F) = 1", trace().Last());
            // Dispose closes everything and deletes the trace, so start can reopen as the old
            // chip.
            Dispose();

            start(oldChip: true);
            Assert.Equal(new[] { "CFG XTAL FTRIM: not supported by the connected chip" }, run(29, "1F"));
            Assert.DoesNotContain(trace(), line => line.StartsWith("radiotestCfgXtalFtrim"));
        }

        [Fact]
        public void settleAndRadioStatusRunWithHqAndShowTheConfiguredValues()
        {
            start();
            // Values configured earlier in the same session must reappear in the full status
            // report.
            run(35, "7");
            run(32, "150");
            Assert.Equal(new[] { "Radio Test SETTLE passed" }, run(12, "0", "78"));
            string[] status = run(39);
            Assert.Contains("    Local oscillator level: 7", status);
            Assert.Contains("    IQ trim: 0x150", status);
            Assert.Equal("Radio Test RADIO STATUS FULL passed", status.Last());
            // The status read ends by deactivating HQ, which is the last call recorded.
            Assert.Equal("hqDeactivate() = 1", trace().Last());
        }

        [Fact]
        public void pioIsSetAndReadBackAndMissingLinesAreReported()
        {
            start();
            run(57, "FFC0000", "FFFFFFF", "FFFFFFFF", "5");
            // After the set, the read back reports direction 0x0FFFFFFF and value 5.
            Assert.Equal(new[] { "PIO Direction: 0x0FFFFFFF", "PIO Values: 0x00000005" }, run(58, "FFC0000"));
            // Asking for all 32 lines makes the library report the top four, 0xF0000000, as lines
            // it could not set, and the set fails.
            Assert.Equal(new[] { "Set PIO failed: Lines could not be set 0xF0000000" }, run(57, "FFC0000", "FFFFFFFF", "FFFFFFFF", "6"));
            Dispose();

            start(oldChip: true);
            // The old chip uses 16-bit PIO with a mask and a value: 0x55 under mask 0xF0 keeps
            // 0x50.
            Assert.Equal(new[] { "PIO Mask: 0x00F0", "PIO Values: 0x0050" }, run(57, "F0", "55"));
            Assert.Equal(new[] { "PIO Mask: 0x00F0", "PIO Values: 0x0050" }, run(58));
        }

        [Fact]
        public void chipVersionIsReported()
        {
            start();
            Assert.Equal(new[] { "Chip version: 0x2B07" }, run(61));
        }

        [Fact]
        public void xtalOffsetIsWrittenOnceAndAZeroFrequencyFails()
        {
            start();
            // A zero frequency makes the offset calculation fail before anything is written.
            string[] zero = run(66, "0", "2441");
            Assert.Contains("Either the input frequencies were zero or the resulting offset calculation was invalid", zero);
            Assert.Equal("The operation failed", zero.Last());

            string[] written = run(66, "2441", "2441.01");
            // 2441 against 2441.01 yields an offset of 4, which is written and followed by a warm
            // reset as the last call.
            Assert.Contains("    Calculated offset: 4", written);
            Assert.Equal("The operation was successful", written.Last());
            Assert.Contains("psWriteXtalOffset(4) = 1", trace());
            Assert.Equal("bccmdSetWarmReset(2000) = 1", trace().Last());

            bool warned = false;
            whenWindowOpens(window => warned = true);
            // Once an offset has been written, a further run opens a window first, and closing
            // that window aborts the run.
            Assert.Equal("Operation aborted", run(66, "2441", "2441.01").Last());
            Assert.True(warned);
            whenWindowOpens(window => { });
            // performTest called directly, with the next window again closed unanswered, returns a
            // code other than BC_SUCCESS.
            Assert.NotEqual((int)eBCRET.BC_SUCCESS, ((Test)find<ListBox>("tests").SelectedItem).performTest());
        }
    }
}
