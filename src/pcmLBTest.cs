/*
 * Two PCM loopback tests. The base sends its PCM Mode parameter to the loopback call. The If
 * subclass keeps that parameter in slot 0, adds an Interface parameter in slot 1 and calls the
 * interface variant.
 */
using System;

namespace BlueTest3
{
    public class pcmLBTest : radioTest
    {
        public pcmLBTest()
            : base()
        {
            Name = "PCM LB";
            Id = 11;
            no_params = 1;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "PCM Mode";
            Parameters[0].Value = 1;
            Parameters[0].Type = eDataType.u;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test PCM LB {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestPcmLb(Test.engine.truetest_handle, (ushort)Parameters[0].Value);
        }
    }

    public class pcmLBTestIf : pcmLBTest
    {
        public pcmLBTestIf()
            : base()
        {
            // Name is set again to the value the base already assigned. Id becomes 53 and
            // no_params becomes 2, while getReport is inherited from pcmLBTest.
            Name = "PCM LB";
            Id = 53;
            no_params = 2;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "Interface";
            Parameters[1].Value = 0;
            Parameters[1].Type = eDataType.u;
            enabled = true;
        }

        public override int performTest()
        {
            return TestEngine.radiotestPcmLbIf(Test.engine.truetest_handle, (ushort)Parameters[0].Value, (ushort)Parameters[1].Value);
        }
    }
}
