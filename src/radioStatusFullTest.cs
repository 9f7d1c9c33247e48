/*
 * Reads the full radio status in two steps. It first starts the radio status array test, then
 * fetches the array of ushort words through an HQ call and prints one labelled line per word on
 * success. needsHq is set, which matches the use of the HQ call.
 */
namespace BlueTest3
{
    public class radioStatusFullTest : radioTest
    {
        public radioStatusFullTest()
            : base()
        {
            Name = "RADIO STATUS FULL";
            Id = 39;
            no_params = 0;
            enabled = true;
            needsHq = true;
        }

        public override string getReport()
        {
            return "Radio Test RADIO STATUS FULL {0}";
        }

        public override int performTest()
        {
            // Eleven words are allocated for the HQ call. Only indices 0 to 9 are printed, and
            // indices 4 and 8 are shown in hex.
            ushort[] arrayData = new ushort[11];
            int retValA, retValB;

            retValA = TestEngine.radiotestRadioStatusArray(Test.engine.truetest_handle);
            if (retValA == (int)eBCRET.BC_SUCCESS)
            {
                // Runs only after the first call returns BC_SUCCESS. RADIOTEST_TIMEOUT, inherited
                // from radioTest, is passed through to the HQ call.
                retValB = TestEngine.hqGetRadioStatusArray(Test.engine.truetest_handle, arrayData, RADIOTEST_TIMEOUT);

                if (retValB == (int)eBCRET.BC_SUCCESS)
                {
                    Test.dialog.report(true, "Radio Status Full Report:");
                    Test.dialog.report(true, string.Format("    Internal transmission level: {0}", arrayData[0]));
                    Test.dialog.report(true, string.Format("    External transmission level: {0}", arrayData[1]));
                    Test.dialog.report(true, string.Format("    Internal receiver gain: {0}", arrayData[2]));
                    Test.dialog.report(true, string.Format("    Local oscillator level: {0}", arrayData[3]));
                    Test.dialog.report(true, string.Format("    IQ trim: 0x{0:X}", arrayData[4]));
                    Test.dialog.report(true, string.Format("    Signal/image ratio for IQ trim: {0}", arrayData[5]));
                    Test.dialog.report(true, string.Format("    Internal receiver attenuation: {0}", arrayData[6]));
                    Test.dialog.report(true, string.Format("    Local Oscillator Amplitude: {0}", arrayData[7]));
                    Test.dialog.report(true, string.Format("    Frequency Error: 0x{0:X}", arrayData[8]));
                    Test.dialog.report(true, string.Format("    Receive Frequency Error: {0}", arrayData[9]));
                }

                // If the first call failed, its code is returned. Otherwise the HQ call's code is
                // returned, whether or not the lines were printed.
                return retValB;
            }

            return retValA;
        }
    }
}
