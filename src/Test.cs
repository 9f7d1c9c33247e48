namespace BlueTest3
{
    /// <summary>
    /// Base class of every test: its name, Id and parameters, whether it is offered and whether it
    /// needs HQ delivery. The runner of the main window calls performTest and then formats the
    /// report with "passed" or "failed".
    /// </summary>
    public abstract class Test
    {
        /// <summary>
        /// The most parameters any test has.
        /// </summary>
        public const int MAX_PARAMS = 5;

        public static Engine engine;
        public static MainForm dialog;

        public string Name { get; protected set; }
        public int Id { get; protected set; }
        public int no_params;
        public TestParam[] Parameters = new TestParam[MAX_PARAMS];
        public bool enabled;
        public bool needsHq;

        /// <summary>
        /// Runs the test and returns the engine's code.
        /// </summary>
        public abstract int performTest();

        /// <summary>
        /// The report line, with {0} for "passed" or "failed"; empty when the test reports itself.
        /// </summary>
        public abstract string getReport();

        /// <summary>
        /// Whether the connected chip can run the test.
        /// </summary>
        public virtual bool getExecuteValidity()
        {
            return true;
        }
    }
}
