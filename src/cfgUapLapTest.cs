/*
 * Configures the UAP and LAP for the radio tests. The UAP goes to the engine as its own ushort,
 * while the 32-bit LAP is rebuilt from two 16-bit hex parameters.
 */
using System;

namespace BlueTest3
{
    public class cfgUapLapTest : radioTest
    {
        public cfgUapLapTest()
            : base()
        {
            Name = "CFG UAP/LAP";
            Id = 30;
            no_params = 3;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "uint16 UAP";
            Parameters[0].Value = 107;
            Parameters[0].Type = eDataType.x;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "upper word of uint32 LAP";
            Parameters[1].Value = 198;
            Parameters[1].Type = eDataType.x;
            Parameters[2] = new TestParam();
            Parameters[2].Name = "lower word of uint32 LAP";
            Parameters[2].Value = 38526;
            Parameters[2].Type = eDataType.x;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test CFG UAP/LAP {0}";
        }

        public override int performTest()
        {
            uint lap;

            // The lower word fills bits 0-15 and the upper word is ORed into bits 16-31. With the
            // defaults, 198 is 0xC6 and 38526 is 0x967E, giving 0xC6967E.
            lap = (uint)(Parameters[2].Value & 0xFFFF);
            lap |= (uint)(Parameters[1].Value & 0xFFFF) << 16;

            return TestEngine.radiotestCfgUapLap(Test.engine.truetest_handle, (ushort)Parameters[0].Value, lap);
        }
    }
}
