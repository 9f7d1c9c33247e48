/*
 * Sends a single IQ trim value to the device through the CFG IQ TRIM radio test call. The value is
 * entered in hex, defaults to 0x0149 and is cast to ushort.
 */
using System;

namespace BlueTest3
{
    public class cfgIqTrimTest : radioTest
    {
        public cfgIqTrimTest()
            : base()
        {
            Name = "CFG IQ TRIM";
            Id = 32;
            no_params = 1;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "IQ Trim (hex)";
            Parameters[0].Value = 0x0149;
            Parameters[0].Type = eDataType.x;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test CFG IQ TRIM {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestCfgIqTrim(Test.engine.truetest_handle, (ushort)Parameters[0].Value);
        }
    }
}
