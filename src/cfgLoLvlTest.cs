/*
 * Sets the local oscillator level through the CFG LO LVL radio test. Its single parameter's label
 * gives 0-15, it defaults to 13, and it is passed to the engine as a ushort.
 */
using System;

namespace BlueTest3
{
    public class cfgLoLvlTest : radioTest
    {
        public cfgLoLvlTest()
            : base()
        {
            Name = "CFG LO LVL";
            Id = 35;
            no_params = 1;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "LO level (0-15)";
            Parameters[0].Value = 13;
            Parameters[0].Type = eDataType.u;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test CFG LO LVL {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestCfgLoLvl(Test.engine.truetest_handle, (ushort)Parameters[0].Value);
        }
    }
}
