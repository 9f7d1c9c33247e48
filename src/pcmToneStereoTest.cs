/*
 * Starts the PCM stereo tone radio test. It sends the frequency index, amplitude index, DC offset
 * and channel selector to the engine, in parameter-slot order, and returns the engine's code.
 */
using System;

namespace BlueTest3
{
    public class pcmToneStereoTest : radioTest
    {
        public pcmToneStereoTest()
            : base()
        {
            Name = "PCM TONE STEREO";
            Id = 51;
            no_params = 4;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "Frequency (0-5)";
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
            Parameters[3] = new TestParam();
            Parameters[3].Name = "Channel (0=L&R, 1=L, 2=R)";
            // Defaults to 0, which the label defines as both channels; 1 and 2 select a single
            // side.
            Parameters[3].Value = 0;
            Parameters[3].Type = eDataType.s;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test PCM TONE STEREO {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestPcmToneStereo(Test.engine.truetest_handle, (ushort)Parameters[0].Value, (ushort)Parameters[1].Value, (ushort)Parameters[2].Value, (ushort)Parameters[3].Value);
        }
    }
}
