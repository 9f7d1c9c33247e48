/*
 * Declares a CFG TX COMP radio test with two signed offsets, TX and LO, both defaulting to 0. It
 * starts disabled, and performTest returns -1 without any engine call.
 */
using System;

namespace BlueTest3
{
    public class cfgTxCompTest : radioTest
    {
        public cfgTxCompTest()
            : base()
        {
            Name = "CFG TX COMP";
            Id = 36;
            no_params = 2;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "TX Offset";
            Parameters[0].Value = 0;
            Parameters[0].Type = eDataType.s;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "LO Offset";
            Parameters[1].Value = 0;
            Parameters[1].Type = eDataType.s;
            enabled = false;
        }

        public override string getReport()
        {
            return "Radio Test CFG TX COMP {0}";
        }

        public override int performTest()
        {
            return -1;
        }
    }
}
