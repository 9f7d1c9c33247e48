/*
 * Two PCM tone tests. The base sends frequency, amplitude and DC offset to the engine. The If
 * subclass appends an Interface parameter in slot 3 and calls the interface variant with all four.
 */
using System;

namespace BlueTest3
{
    public class pcmToneTest : radioTest
    {
        public pcmToneTest()
            : base()
        {
            Name = "PCM TONE";
            Id = 41;
            no_params = 3;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "Frequency (0-5)";
            // Defaults are frequency index 2 and amplitude index 6, both inside the ranges their
            // labels give.
            Parameters[0].Value = 2;
            Parameters[0].Type = eDataType.u;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "Amplitude (0-8)";
            Parameters[1].Value = 6;
            Parameters[1].Type = eDataType.u;
            Parameters[2] = new TestParam();
            Parameters[2].Name = "DC offset";
            Parameters[2].Value = 0;
            Parameters[2].Type = eDataType.s;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test PCM TONE {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestPcmTone(Test.engine.truetest_handle, (ushort)Parameters[0].Value, (ushort)Parameters[1].Value, (ushort)Parameters[2].Value);
        }
    }

    public class pcmToneTestIf : pcmToneTest
    {
        public pcmToneTestIf()
            : base()
        {
            // Slots 0-2 come from the base constructor, which runs first. This constructor adds
            // slot 3, raises no_params to 4 and keeps the inherited Name and getReport, so both
            // tests show as PCM TONE.
            Id = 54;
            no_params = 4;
            Parameters[3] = new TestParam();
            Parameters[3].Name = "Interface";
            Parameters[3].Value = 0;
            Parameters[3].Type = eDataType.u;
            enabled = true;
        }

        public override int performTest()
        {
            return TestEngine.radiotestPcmToneIf(Test.engine.truetest_handle, (ushort)Parameters[0].Value, (ushort)Parameters[1].Value, (ushort)Parameters[2].Value, (ushort)Parameters[3].Value);
        }
    }
}
