/*
 * Sets the transmit trim through the CFG TX TRIM radio test. It takes one unsigned parameter whose
 * label gives 0-7, defaulting to 7, and returns the engine's result code.
 */
using System;

namespace BlueTest3
{
    public class cfgTxTrimTest : radioTest
    {
        public cfgTxTrimTest()
            : base()
        {
            Name = "CFG TX TRIM";
            Id = 33;
            no_params = 1;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "Trim (0-7)";
            Parameters[0].Value = 7;
            Parameters[0].Type = eDataType.u;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test CFG TX TRIM {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestCfgTxTrim(Test.engine.truetest_handle, (ushort)Parameters[0].Value);
        }
    }
}
