/*
 * Two PCM timing input tests that pass a PIO output line and a SYNC or CLK selector to the engine.
 * The If subclass adds a third, Interface, parameter and calls the interface variant with all
 * three values.
 */
using System;

namespace BlueTest3
{
    public class pcmTimingInTest : radioTest
    {
        public pcmTimingInTest()
            : base()
        {
            Name = "PCM TIMING IN";
            Id = 43;
            no_params = 2;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "PIO line out (0-7)";
            Parameters[0].Value = 0;
            Parameters[0].Type = eDataType.u;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "0=SYNC, 1=CLK";
            Parameters[1].Value = 0;
            Parameters[1].Type = eDataType.u;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test PCM TIMING IN {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestPcmTimingIn(Test.engine.truetest_handle, (ushort)Parameters[0].Value, (ushort)Parameters[1].Value);
        }
    }

    public class pcmTimingInTestIf : pcmTimingInTest
    {
        public pcmTimingInTestIf()
            : base()
        {
            // The base constructor has already set slots 0 and 1, so this one adds slot 2 and
            // raises no_params to 3. Name and getReport come from pcmTimingInTest, so both tests
            // show as PCM TIMING IN.
            Id = 56;
            no_params = 3;
            Parameters[2] = new TestParam();
            Parameters[2].Name = "Interface";
            Parameters[2].Value = 0;
            Parameters[2].Type = eDataType.u;
            enabled = true;
        }

        public override int performTest()
        {
            return TestEngine.radiotestPcmTimingInIf(Test.engine.truetest_handle, (ushort)Parameters[0].Value, (ushort)Parameters[1].Value, (ushort)Parameters[2].Value);
        }
    }
}
