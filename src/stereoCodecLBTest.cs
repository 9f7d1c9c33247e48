/*
 * Runs the stereo codec loopback radio test with a sample rate in hertz, defaulting to 8000, and a
 * route selector whose label gives 0-3, defaulting to 0. Both values go to the engine as ushort,
 * in that order.
 */
using System;

namespace BlueTest3
{
    public class stereoCodecLBTest : radioTest
    {
        public stereoCodecLBTest()
            : base()
        {
            Name = "STEREO CODEC LB";
            Id = 48;
            no_params = 2;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "Sample Rate (Hz)";
            Parameters[0].Value = 8000;
            Parameters[0].Type = eDataType.u;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "Route (0-3)";
            Parameters[1].Value = 0;
            Parameters[1].Type = eDataType.u;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test Stereo Codec LB {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestStereoCodecLB(Test.engine.truetest_handle, (ushort)Parameters[0].Value, (ushort)Parameters[1].Value);
        }
    }
}
