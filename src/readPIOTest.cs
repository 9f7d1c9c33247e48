/*
 * Reads and sets the device's PIO lines in a 16-bit form and a 32-bit form. PIOTest16 and
 * PIOTest32 implement Read and Write against the engine's 16-bit or 32-bit PIO calls. The four
 * concrete tests declare the parameters those methods read and call them from performTest. The set
 * tests write first and then read back, so the dialog shows the line state after the write. A
 * failure message is stored with setReport only when the result is not BC_SUCCESS.
 */
using System;

namespace BlueTest3
{
    public abstract class PIOTest16 : PIOTest
    {
        protected const string HexFormat16 = "0x{0:X4}";
 
        public PIOTest16() : base()
        {
        }

        /// <summary>
        /// The stored mask and value are cast to 16 bits and passed by reference. Only on
        /// BC_SUCCESS are the returned words copied back into the 32-bit fields and printed bit by
        /// bit, so a failed call leaves the fields as they were.
        /// </summary>
        public override int Read()
        {
            // Clearing the report first keeps a failure message from an earlier run from being
            // shown after a later success.
            setReport("");

            UInt16 mask = (UInt16)pioMask;
            UInt16 val = (UInt16)value;
            int retVal;
            
            retVal = TestEngine.bccmdGetPio(Test.engine.truetest_handle, ref mask, ref val);
            if (retVal == (int)eBCRET.BC_SUCCESS)
            {
                pioMask = mask;
                value = val;
                Test.dialog.reportBits(pioMask, "PIO Mask: " + HexFormat16);
                Test.dialog.reportBits(value, "PIO Values: " + HexFormat16);
            }

            return retVal;
        }

        /// <summary>
        /// Takes the mask from parameter 0 and the values from parameter 1, which in this code only
        /// setPIOTest16 declares. The fields keep the full parameter values, but the engine
        /// receives them cast to 16 bits.
        /// </summary>
        public override int Write()
        {
            setReport("");
            pioMask = (UInt32)Parameters[0].Value;
            value = (UInt32)Parameters[1].Value;

            return TestEngine.bccmdSetPio(Test.engine.truetest_handle, (UInt16)pioMask, (UInt16)value);
        }
    }

    public abstract class PIOTest32 : PIOTest
    {
        /// <summary>
        /// All 32 bits are set. This constant is the second argument of the map call in both Read
        /// and Write.
        /// </summary>
        const UInt32 ALL_LINES_AS_PIO = 0xFFFFFFFF;
        protected const string HexFormat32 = "0x{0:X8}";
        /// <summary>
        /// Holds the latest inputs and outputs of the 32-bit calls. errLines is passed by reference
        /// to the map and set calls, and it is what the 32-bit failure messages print.
        /// </summary>
        protected UInt32 mapMask;
        protected UInt32 direction;
        protected UInt32 errLines;

        public PIOTest32() : base()
        {
        }

        /// <summary>
        /// Maps lines using parameter 0 before reading. If mapping fails, the read is skipped and
        /// the map result is returned. Otherwise direction and value are passed by reference to the
        /// read and printed on success, while pioMask is left untouched.
        /// </summary>
        public override int Read()
        {
            setReport("");

            mapMask = (UInt32)Parameters[0].Value;

            // We cant to read the present value of PIO lines
            // but these have to be set as PIO before reading them.
            // Hence we'll set ALL LINES!
            int retVal = TestEngine.bccmdMapPio32(Test.engine.truetest_handle, mapMask, ALL_LINES_AS_PIO, ref errLines);
            if (retVal == (int)eBCRET.BC_SUCCESS)
            {
                retVal = TestEngine.bccmdGetPio32(Test.engine.truetest_handle, ref direction, ref value);
                if (retVal == (int)eBCRET.BC_SUCCESS)
                {
                    Test.dialog.reportBits(direction, "PIO Direction: " + HexFormat32);
                    Test.dialog.reportBits(value, "PIO Values: " + HexFormat32);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads four parameters (map mask, PIO mask, direction and values), which in this code
        /// only setPIOTest32 declares. The set call runs only if mapping succeeded, and errLines is
        /// passed to both calls.
        /// </summary>
        public override int Write()
        {
            setReport("");
            mapMask = (UInt32)Parameters[0].Value;
            pioMask = (UInt32)Parameters[1].Value;
            direction = (UInt32)Parameters[2].Value;
            value = (UInt32)Parameters[3].Value;
            int retVal = TestEngine.bccmdMapPio32(Test.engine.truetest_handle, mapMask, ALL_LINES_AS_PIO, ref errLines);
            if (retVal == (int)eBCRET.BC_SUCCESS)
            {
                retVal = TestEngine.bccmdSetPio32(Test.engine.truetest_handle, pioMask, direction, value, ref errLines);
            }
            return retVal;
        }
    }

    public class readPIOTest32 : PIOTest32
    {
        public readPIOTest32() : base()
        {
            Name = "Read PIO";
            Id = 58;
            no_params = 1;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "Map Mask (hex)";
            Parameters[0].Value = 0xFFC0000;
            Parameters[0].Type = eDataType.x8;
            enabled = true;
        }

        /// <summary>
        /// Any Read failure, whether in the map step or the read step, stores a report that appends
        /// errLines as 8-digit hex.
        /// </summary>
        public override int performTest()
        {
            int retVal = Read();
            if (retVal != (int)eBCRET.BC_SUCCESS)
            {
                // string.Format applies only to the hex suffix, so the leading {0} stays
                // unformatted in the stored text.
                setReport("Read PIO {0}: Lines could not be set " + string.Format(HexFormat32, errLines));
            }
            return retVal;
        }
    }

	/// <summary>
	/// Same Name and Id as readPIOTest32, but it has no parameters. Read uses the pioMask and value
	/// fields, which start at zero and change only after a successful Read on this instance.
	/// </summary>
	public class readPIOTest16 : PIOTest16
	{
        public readPIOTest16() : base()
        {
            Name = "Read PIO";
            Id = 58;
            no_params = 0;
            enabled = true;
        }

        public override int performTest()
        {
            int retVal = Read();
            if (retVal != (int)eBCRET.BC_SUCCESS)
            {
                // This message carries no line detail because the 16-bit path tracks no error
                // lines.
                setReport("Read PIO {0}");
            }
            return retVal;
        }
	}

    /// <summary>
    /// Its four parameters are the ones PIOTest32.Write reads. Parameter 0 is used again as the map
    /// mask by the read-back.
    /// </summary>
    public class setPIOTest32 : PIOTest32
    {
        public setPIOTest32() : base()
        {
            Name = "Set PIO";
            Id = 57;
            no_params = 4;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "Map Mask (hex)";
            Parameters[0].Value = 0xFFC0000;
            Parameters[0].Type = eDataType.x8;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "PIO Mask (hex)";
            Parameters[1].Value = 0xFFFFFFF;
            Parameters[1].Type = eDataType.x8;
            Parameters[2] = new TestParam();
            Parameters[2].Name = "Direction (hex)";
            Parameters[2].Value = 0xFFFFFFFF;
            Parameters[2].Type = eDataType.x8;
            Parameters[3] = new TestParam();
            Parameters[3].Name = "Values (hex)";
            Parameters[3].Value = 0;
            Parameters[3].Type = eDataType.x8;
            enabled = true;
        }

        /// <summary>
        /// The read-back runs only after a successful write and reports the resulting direction and
        /// values. A failure at either step leaves retVal non-success and stores the report below.
        /// </summary>
        public override int performTest()
        {
            int retVal = Write();

            if (retVal == (int)eBCRET.BC_SUCCESS)
            {
                // Read maps the lines again with parameter 0, the same map mask Write used, before
                // reading.
                retVal = Read();
            }

            if (retVal != (int)eBCRET.BC_SUCCESS)
            {
                // errLines is shared by the map and set calls in both Write and Read, so the value
                // shown comes from whichever of them ran last.
                setReport("Set PIO {0}: Lines could not be set " + string.Format(HexFormat32, errLines));
            }

            return retVal;
        }
    }

	/// <summary>
	/// 16-bit counterpart of setPIOTest32 with the same Name and Id. Its two parameters, mask then
	/// values, are the ones PIOTest16.Write reads.
	/// </summary>
	public class setPIOTest16 : PIOTest16
	{
        public setPIOTest16() : base()
        {
            Name = "Set PIO";
            Id = 57;
            no_params = 2;
            Parameters[0] = new TestParam();
            Parameters[0].Name = "Mask (hex)";
            Parameters[0].Value = 0xffff;
            Parameters[0].Type = eDataType.x4;
            Parameters[1] = new TestParam();
            Parameters[1].Name = "Values (hex)";
            Parameters[1].Value = 0;
            Parameters[1].Type = eDataType.x4;
            enabled = true;
        }

        public override int performTest()
        {
            // Same write-then-read order as the 32-bit test, but with no map step and no
            // error-line detail.
            int retVal = Write();

            if (retVal == (int)eBCRET.BC_SUCCESS)
            {
                retVal = Read();
            }

            if (retVal != (int)eBCRET.BC_SUCCESS)
            {
                setReport("Set PIO {0}");
            }

            return retVal;
        }
	}
}
