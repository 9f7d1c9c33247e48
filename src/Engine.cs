namespace BlueTest3
{
    /// <summary>
    /// The TestEngine library opened on the chip's port; the tests reach the chip through its
    /// handle.
    /// </summary>
    public class Engine
    {
        public uint truetest_handle;

        /// <summary>
        /// Opens the library on the port; false when it can't.
        /// </summary>
        public bool openEngine(string port)
        {
            truetest_handle = TestEngine.openTestEngine(port);
            return truetest_handle != 0;
        }

        public void closeEngine()
        {
            TestEngine.closeTestEngine(truetest_handle);
            truetest_handle = 0;
        }

        /// <summary>
        /// Turns the delivery of HQ messages on or off.
        /// </summary>
        public int setHq(bool on)
        {
            return on ? TestEngine.hqActivate(truetest_handle) : TestEngine.hqDeactivate(truetest_handle);
        }

        /// <summary>
        /// Reads the chip version and reports it, or the failure, itself.
        /// </summary>
        public int getChipVersion()
        {
            ushort version = 0;
            int retVal = TestEngine.bccmdGetChipVersion(truetest_handle, ref version);
            if (retVal == (int)eBCRET.BC_SUCCESS)
            {
                Test.dialog.report(true, string.Format("Chip version: 0x{0:X4}", version));
            }
            else
            {
                Test.dialog.report(false, "Unable to read the chip version");
            }
            return retVal;
        }
    }
}
