using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BlueTest3
{
    /// <summary>
    /// The main window: the offered tests, the parameters of the selected one, Run and the results.
    /// </summary>
    public class MainForm : Form
    {
        private ListBox testList = new ListBox();
        private Label[] paramLabels = new Label[Test.MAX_PARAMS];
        private TextBox[] paramBoxes = new TextBox[Test.MAX_PARAMS];
        private Button runButton = new Button();
        private RichTextBox results = new RichTextBox();

        /// <summary>
        /// Creates the tests, so the engine must be open: some of them probe the chip.
        /// </summary>
        public MainForm()
        {
            Test.dialog = this;
            Text = "BlueTest3";
            ClientSize = new Size(640, 480);

            testList.Name = "tests";
            testList.Bounds = new Rectangle(8, 8, 200, 464);
            testList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            testList.DisplayMember = "Name";
            testList.SelectedIndexChanged += delegate { showParameters(); };
            Controls.Add(testList);

            for (int i = 0; i < Test.MAX_PARAMS; i++)
            {
                paramLabels[i] = new Label();
                paramLabels[i].Bounds = new Rectangle(216, 12 + i * 28, 280, 20);
                paramBoxes[i] = new TextBox();
                paramBoxes[i].Name = "param" + i;
                paramBoxes[i].Bounds = new Rectangle(504, 8 + i * 28, 128, 20);
                Controls.Add(paramLabels[i]);
                Controls.Add(paramBoxes[i]);
            }

            runButton.Name = "run";
            runButton.Text = "Run";
            runButton.Bounds = new Rectangle(216, 152, 80, 26);
            runButton.Click += delegate { runSelected(); };
            Controls.Add(runButton);

            results.Name = "results";
            results.Bounds = new Rectangle(216, 186, 416, 286);
            results.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            results.ReadOnly = true;
            Controls.Add(results);

            bool extended = PIOTest.SupportExtended();
            Test[] tests =
            {
                new deepSleepTest(), new pcmLBTest(), new pcmLBTestIf(), new settleTest(),
                new cfgPktTest(), new cfgBERTest(), new rxLoopBackTest(), new cfgTxIfTest(),
                new PcmExtLBTest(), new PcmExtLBTestIf(), new cfgXTALFtrimTest(), new cfgUapLapTest(),
                new cfgAccErrsTest(), new cfgIqTrimTest(), new cfgTxTrimTest(), new cfgLoLvlTest(),
                new cfgTxCompTest(), new settleRptTest(), new radioStatusFullTest(), new cfgTxRfTrimTest(),
                new pcmToneTest(), new pcmToneTestIf(), new ctsRtsLBTest(), new pcmTimingInTest(),
                new pcmTimingInTestIf(), new cfgHoppingSeqTest(), new stereoCodecLBTest(),
                new cfgTxPaAttenTest(), new pcmToneStereoTest(), new readChipVersionTest(),
                new setXtalOffsetTest(),
                extended ? (Test)new readPIOTest32() : new readPIOTest16(),
                extended ? (Test)new setPIOTest32() : new setPIOTest16()
            };
            testList.Items.AddRange(tests.Where(test => test.enabled).OrderBy(test => test.Id).ToArray());
            showParameters();
        }

        /// <summary>
        /// Shows the selected test's parameters in their text forms.
        /// </summary>
        private void showParameters()
        {
            Test test = (Test)testList.SelectedItem;
            for (int i = 0; i < Test.MAX_PARAMS; i++)
            {
                bool shown = test != null && i < test.no_params;
                paramLabels[i].Visible = shown;
                paramBoxes[i].Visible = shown;
                if (shown)
                {
                    paramLabels[i].Text = test.Parameters[i].Name;
                    paramBoxes[i].Text = test.Parameters[i].getText();
                }
            }
        }

        /// <summary>
        /// Takes the entered parameters into the selected test and runs it; a bad entry runs nothing.
        /// </summary>
        private void runSelected()
        {
            Test test = (Test)testList.SelectedItem;
            if (test == null)
            {
                return;
            }
            for (int i = 0; i < test.no_params; i++)
            {
                if (!test.Parameters[i].setText(paramBoxes[i].Text))
                {
                    report(false, string.Format("{0}: invalid value '{1}' for {2}", test.Name, paramBoxes[i].Text, test.Parameters[i].Name));
                    return;
                }
            }
            runTest(test);
        }

        /// <summary>
        /// Runs a test that the chip supports, with HQ delivery on around it when it needs it, and
        /// reports its report line with "passed" or "failed".
        /// </summary>
        public void runTest(Test test)
        {
            if (!test.getExecuteValidity())
            {
                report(false, test.Name + ": not supported by the connected chip");
                return;
            }
            if (test.needsHq)
            {
                Test.engine.setHq(true);
            }
            int ret = test.performTest();
            if (test.needsHq)
            {
                Test.engine.setHq(false);
            }
            string text = test.getReport();
            if (text != "")
            {
                bool passed = ret == (int)eBCRET.BC_SUCCESS;
                report(passed, string.Format(text, passed ? "passed" : "failed"));
            }
        }

        /// <summary>
        /// Appends a line to the results, in red when it tells of a failure.
        /// </summary>
        public void report(bool passed, string text)
        {
            results.Select(results.TextLength, 0);
            results.SelectionColor = passed ? results.ForeColor : Color.Red;
            results.SelectedText = text + "\n";
        }

        /// <summary>
        /// Appends a value in the given format, e.g. "PIO Values: 0x{0:X8}".
        /// </summary>
        public void reportBits(uint value, string format)
        {
            report(true, string.Format(format, value));
        }
    }
}
