/*
 * Configures the radio hopping sequence from five binary parameters. Each parameter is a 16-bit
 * word of channel bits, and all five are passed in order as one ushort array.
 */
using System;

namespace BlueTest3
{
    public class cfgHoppingSeqTest : radioTest
    {
        public cfgHoppingSeqTest()
            : base()
        {
            Name = "CFG HOPPING SEQ";
            Id = 45;
            no_params = 5;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "Channels 15-0";
            Parameters[0].Value = 0xFFFF;
            Parameters[0].Type = eDataType.bin;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "Channels 31-16";
            Parameters[1].Value = 0xFFFF;
            Parameters[1].Type = eDataType.bin;
            Parameters[2] = new TestParam();
            Parameters[2].Name = "Channels 47-32";
            Parameters[2].Value = 0xFFFF;
            Parameters[2].Type = eDataType.bin;
            Parameters[3] = new TestParam();
            Parameters[3].Name = "Channels 63-48";
            Parameters[3].Value = 0xFFFF;
            Parameters[3].Type = eDataType.bin;
            Parameters[4] = new TestParam();
            Parameters[4].Name = "Channels 78-64";
            // The last word defaults to 0x7FFF rather than 0xFFFF, so by default 64 + 15 = 79 bits
            // are set across the five words.
            Parameters[4].Value = 0x7FFF;
            Parameters[4].Type = eDataType.bin;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test CFG HOPPING SEQ {0}";
        }

        public override int performTest()
        {
            // Array order follows parameter order, lowest channel word first, so reordering the
            // parameters would reorder the words sent to the engine.
            ushort[] seq = { (ushort)Parameters[0].Value, (ushort)Parameters[1].Value, (ushort)Parameters[2].Value, (ushort)Parameters[3].Value, (ushort)Parameters[4].Value };
            return TestEngine.radiotestCfgHoppingSeq(Test.engine.truetest_handle, seq);
        }
    }
}
