/*
 * Computes a crystal frequency offset from a nominal and a measured frequency, writes it to a PS
 * key and warm-resets the device. The constructor probes for the PSKEY_ANA_FTRIM_OFFSET key once,
 * and getExecuteValidity returns that cached answer. performTest refuses to write unless the
 * stored offset is zero. Each later step runs only if the one before returned BC_SUCCESS, and each
 * step prints its progress to the dialog.
 */
using System;

namespace BlueTest3
{
    public class setXtalOffsetTest : Test
    {
        bool supported;
        private const uint PSKEY_ANA_FTRIM_OFFSET = 0x2593;

        public setXtalOffsetTest()
            : base()
        {
            Name = "Set Xtal Offset";
            Id = 66;
            no_params = 2;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "Nominal Freq. (MHz)";
            // Both parameters are doubles held in ValueDouble rather than Value, and they start
            // with the same default of 2441.
            Parameters[0].Type = eDataType.d;
            Parameters[0].ValueDouble = 2441;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "Actual Freq. (MHz)";
            Parameters[1].Type = eDataType.d;
            Parameters[1].ValueDouble = 2441;
            enabled = true;

            ushort[] value = new ushort[2];
            ushort status = 0;
            int retVal;

            // Only the return code of this read is kept; the buffer and status are discarded. Any
            // result other than BC_SUCCESS marks the test unsupported for the life of this
            // instance.
            retVal = TestEngine.psRead(Test.engine.truetest_handle, PSKEY_ANA_FTRIM_OFFSET, 4, 1, value, ref status);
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
            return "";
        }

        public override int performTest()
        {
            // pskeyOffset is reused. It first receives the stored offset and later the calculated
            // one, which is the value that gets written.
            short pskeyOffset = 0;
            bool show = true;
            int retVal = 0;
            
            Test.dialog.report(true, "Setting the XTAL offset...");
            
            retVal = TestEngine.psReadXtalOffset(Test.engine.truetest_handle, ref pskeyOffset);
            // Printed before the return code is checked, so after a failed read this line shows
            // whatever the variable holds, 0 unless the call set it.
            Test.dialog.report(true, string.Format("    Current offset (read from PSKEY): {0}", pskeyOffset));
            
            // Three outcomes follow. A failed read keeps its code and ends with the failure
            // summary. A non-zero stored offset aborts with -1 after a message box. Only a zero
            // offset goes on to the calculation and write.
            if (retVal != (int)eBCRET.BC_SUCCESS)
            {
                Test.dialog.report(true, "Unable to read the current offset PSKEY value");
            }
            else if (pskeyOffset != 0)
            {
                // Interaction.MsgBox waits for the user to close the box before the test
                // continues.
                Microsoft.VisualBasic.Interaction.MsgBox("The current offset is non-zero. Reset it to zero with PSTool / PSCli before trying again.", Microsoft.VisualBasic.MsgBoxStyle.Exclamation, "Current offset non-zero");
                // Suppresses the final pass or fail line because the abort has already been
                // reported. Nothing was written, so the test does not return success.
                show = false;
                retVal = -1;
                Test.dialog.report(true, "Operation aborted");
            }
            else
            {
                double nominalFreq = Parameters[0].ValueDouble;
                double actualFreq = Parameters[1].ValueDouble;
                // The calculation takes no device handle. It works only from the two frequencies
                // and returns its result in pskeyOffset by reference.
                retVal = TestEngine.radiotestCalcXtalOffset(nominalFreq, actualFreq, ref pskeyOffset);

                Test.dialog.report(true, string.Format("    Nominal frequency (MHz): {0}", nominalFreq));
                Test.dialog.report(true, string.Format("    Actual frequency (MHz): {0}", actualFreq));

                if (retVal != (int)eBCRET.BC_SUCCESS)
                {
                    Test.dialog.report(true, "Either the input frequencies were zero or the resulting offset calculation was invalid");
                }
                else
                {
                    Test.dialog.report(true, string.Format("    Calculated offset: {0}", pskeyOffset));

                    // Runs only after a successful calculation, and the dialog has already shown
                    // the value being written.
                    retVal = TestEngine.psWriteXtalOffset(Test.engine.truetest_handle, pskeyOffset);

                    if (retVal != (int)eBCRET.BC_SUCCESS)
                    {
                        Test.dialog.report(true, "Unable to write the offset value PSKEY");
                    }
                    else
                    {
                        Test.dialog.report(true, "Performing a warm reset...");
                        // The warm reset is attempted only once the key write succeeds. A reset
                        // failure becomes the returned code even though the key has already been
                        // written.
                        retVal = TestEngine.bccmdSetWarmReset(Test.engine.truetest_handle, 2000); /* 2 secs */
                        if (retVal != (int)eBCRET.BC_SUCCESS)
                        {
                            Test.dialog.report(true, "Warm reset failed");
                        }
                    }
                }
            }

            // Every path except the abort prints a summary here. That includes a failed reset
            // after a successful write, which prints 'The operation failed'.
            if (show)
            {
                if (retVal == (int)eBCRET.BC_SUCCESS)
                {
                    Test.dialog.report(true, "The operation was successful");
                }
                else
                {
                    Test.dialog.report(true, "The operation failed");
                }
            }
            return retVal;
        }
    }
}
