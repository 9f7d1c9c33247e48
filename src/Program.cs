using System;
using System.Windows.Forms;

namespace BlueTest3
{
    /// <summary>
    /// The start: opens the engine on the port given as the first argument (COM1 when none) and
    /// runs the main window.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "COM1";
            Test.engine = new Engine();
            if (!Test.engine.openEngine(port))
            {
                MessageBox.Show("Unable to open the TestEngine on port '" + port + "'.", "BlueTest3", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 1;
            }
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
            Test.engine.closeEngine();
            return 0;
        }
    }
}
