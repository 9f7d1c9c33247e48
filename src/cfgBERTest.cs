/*
 * Configures the bit-error radio test from a 32-bit limit split across two 16-bit parameters, plus
 * a reset flag.
 */
using System;

namespace BlueTest3
{
    public class cfgBERTest : radioTest
    {
        public cfgBERTest()
            : base()
        {
            Name = "CFG BIT ERR";
            Id = 24;
            no_params = 3;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "upper word of unit32";
            Parameters[0].Value = 24;
            Parameters[0].Type = eDataType.u;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "lower word of uint32";
            Parameters[1].Value = 27136;
            Parameters[1].Type = eDataType.u;
            Parameters[2] = new TestParam();
            Parameters[2].Name = "bool reset";
            Parameters[2].Value = 0;
            Parameters[2].Type = eDataType.b;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test CFG BIT ERR {0}";
        }

        public override int performTest()
        {
            uint bitErrLimit;

            // Each half is masked to 16 bits, and the upper half is shifted left by 16 before
            // adding. With the defaults this gives 24 × 65536 + 27136 = 1600000. Parameter 2 is
            // cast to a byte for the reset argument.
            bitErrLimit = (ushort)(Parameters[1].Value & 0xFFFF);
            bitErrLimit += (uint)((ushort)(Parameters[0].Value & 0xFFFF) << 16);

            return TestEngine.radiotestCfgBitError(Test.engine.truetest_handle, bitErrLimit, (byte)Parameters[2].Value);
        }
    }
}
