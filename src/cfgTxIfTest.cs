/*
 * Sets the transmit IF offset through the CFG TX IF radio test. The single parameter uses the ss
 * data type and is cast to short, so it reaches the engine as a signed value.
 */
using System;

namespace BlueTest3
{
    public class cfgTxIfTest : radioTest
    {
        public cfgTxIfTest()
            : base()
        {
            Name = "CFG TX IF";
            Id = 27;
            no_params = 1;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "IF Offset";
            Parameters[0].Value = 0;
            Parameters[0].Type = eDataType.ss;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test CFG TX IF {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestCfgTxIf(Test.engine.truetest_handle, (short)Parameters[0].Value);
        }
    }
}
