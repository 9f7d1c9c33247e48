/*
 * Two PCM external loopback tests. The base sends its PCM Mode parameter to the loopback call. The
 * If subclass keeps that parameter in slot 0, adds an Interface parameter in slot 1 and calls the
 * interface variant instead.
 */
using System;

namespace BlueTest3
{
    public class PcmExtLBTest : radioTest
    {
        public PcmExtLBTest()
            : base()
        {
            Name = "PCM EXT LB";
            Id = 28;
            no_params = 1;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "PCM Mode";
            Parameters[0].Value = 1;
            Parameters[0].Type = eDataType.u;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test PCM EXT LB {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestPcmExtLb(Test.engine.truetest_handle, (ushort)Parameters[0].Value);
        }
    }

    public class PcmExtLBTestIf : PcmExtLBTest
    {
        public PcmExtLBTestIf()
            : base()
        {
            // The base constructor has already filled slot 0, so only slot 1 is added here and
            // no_params goes from 1 to 2. Name and getReport are inherited.
            Id = 55;
            no_params = 2;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "Interface";
            Parameters[1].Value = 0;
            Parameters[1].Type = eDataType.u;
            enabled = true;
        }

        public override int performTest()
        {
            return TestEngine.radiotestPcmExtLbIf(Test.engine.truetest_handle, (ushort)Parameters[0].Value, (ushort)Parameters[1].Value);
        }
    }
}
