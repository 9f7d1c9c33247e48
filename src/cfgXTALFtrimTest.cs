/*
 * Sets the crystal frequency trim through a radio test, but only where the device answers a PS
 * read of PSKEY_ANA_FTRIM. The constructor makes that read once and caches the outcome in
 * supported, which getExecuteValidity returns from then on.
 */
using System;

namespace BlueTest3
{
    public class cfgXTALFtrimTest : radioTest
    {
        bool supported;
        private const uint PSKEY_ANA_FTRIM = 0x1F6; // 502, in decimal

        public cfgXTALFtrimTest()
            : base()
        {
            Name = "CFG XTAL FTRIM";
            Id = 29;
            no_params = 1;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "Crystal Trim (hex)";
            Parameters[0].Value = 0x20;
            Parameters[0].Type = eDataType.x;
            enabled = true;

            ushort[] value = new ushort[2];
            ushort status = 0;
            int retVal;

            // The words read are discarded and only the return code is used. Any result other than
            // BC_SUCCESS marks the test unsupported for the life of this instance.
            retVal = TestEngine.psRead(Test.engine.truetest_handle, PSKEY_ANA_FTRIM, 4, 1, value, ref status);
            if (retVal == (int)eBCRET.BC_SUCCESS)
            {
                supported = true;
            }
            else
            {
                supported = false;
            }

        }
       
        public override bool getExecuteValidity()
        {
            return supported;
        }

        public override string getReport()
        {
            return "Radio Test CFG XTAL FTRIM {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestCfgXtalFtrim(Test.engine.truetest_handle, (ushort)Parameters[0].Value);
        }
    }
}
