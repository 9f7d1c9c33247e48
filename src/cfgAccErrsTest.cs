/*
 * Declares a CFG ACC ERRS radio test with one '# of Errors' parameter defaulting to 10. It starts
 * disabled, and its performTest returns -1 without calling the test engine.
 */
using System;

namespace BlueTest3
{
    public class cfgAccErrsTest : radioTest
    {
        public cfgAccErrsTest()
            : base()
        {
            Name = "CFG ACC ERRS";
            Id = 31;
            no_params = 1;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "# of Errors";
            Parameters[0].Value = 10;
            Parameters[0].Type = eDataType.u;
            enabled = false;
        }

        public override string getReport()
        {
            return "Radio Test CFG ACC ERRS {0}";
        }

        public override int performTest()
        {
            return -1;
        }
    }
}
