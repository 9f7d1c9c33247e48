/*
 * Configures the radio test packet from two unsigned parameters: packet type (default 4) and
 * packet size (default 27). Both are passed to the engine as ushort in that order, and the
 * engine's result code is returned.
 */
using System;

namespace BlueTest3
{
    public class cfgPktTest : radioTest
    {
        public cfgPktTest()
            : base()
        {
            Name = "CFG PKT";
            Id = 23;
            no_params = 2;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "Packet Type";
            Parameters[0].Value = 4;
            Parameters[0].Type = eDataType.u;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "Packet Size";
            Parameters[1].Value = 27;
            Parameters[1].Type = eDataType.u;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test CFG PKT {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestCfgPkt(Test.engine.truetest_handle,(ushort)Parameters[0].Value,(ushort)Parameters[1].Value);
        }
    }
}
