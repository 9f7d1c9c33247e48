/*
 * Declares a SETTLE RPT radio test over a channel range, start 0 to finish 78 by default. It
 * starts disabled, and performTest returns -1 without calling the engine.
 */
using System;

namespace BlueTest3
{
    public class settleRptTest : radioTest
    {
        public settleRptTest(): base()
        {
           Name = "SETTLE RPT";
            Id = 38;
            no_params = 2;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "Start Channel";
            Parameters[0].Value = 0;
            Parameters[0].Type = eDataType.u;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "Finish Channel";
            Parameters[1].Value = 78;
            Parameters[1].Type = eDataType.u;
            enabled = false;
        }

        public override string getReport()
        {
            return "Radio Test SETTLE RPT {0}";
        }

        public override int performTest()
        {
            return -1;
        }
    }
}
