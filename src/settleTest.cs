/*
 * Runs the settle radio test over a channel range from Start Channel to Finish Channel, 0 to 78 by
 * default. Both values are passed as ushort, needsHq is set, and the engine's result code is
 * returned directly.
 */
using System;

namespace BlueTest3
{
    public class settleTest : radioTest
    {
        public settleTest()
            : base()
        {
            Name = "SETTLE";
            Id = 12;
            no_params = 2;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "Start Channel";
            Parameters[0].Value = 0;
            Parameters[0].Type = eDataType.u;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "Finish Channel";
            Parameters[1].Value = 78;
            Parameters[1].Type = eDataType.u;
            enabled = true;
            needsHq = true;
        }

        public override string getReport()
        {
            return "Radio Test SETTLE {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestSettle(Test.engine.truetest_handle, (ushort)Parameters[0].Value, (ushort)Parameters[1].Value);
        }
    }
}
