/*
 * Sets the transmit PA attenuation through the CFG TX PA ATTEN radio test. It takes one parameter
 * defaulting to 0, passes it to the engine as a ushort and returns the engine's code.
 */
using System;

namespace BlueTest3
{
    public class cfgTxPaAttenTest : radioTest
    {
        public cfgTxPaAttenTest()
            : base()
        {
            Name = "CFG TX PA ATTEN";
            Id = 49;
            no_params = 1;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "TX PA Atten";
            Parameters[0].Value = 0;
            Parameters[0].Type = eDataType.s;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test CFG TX PA ATTEN {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestCfgTxPaAtten(Test.engine.truetest_handle, (ushort)Parameters[0].Value);
        }
    }
}
