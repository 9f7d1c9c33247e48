/*
 * Base for the PIO read and set tests: subclasses keep pioMask and value between calls and store
 * failure text with setReport, which the sealed getReport returns as it stands.
 */
using System;

namespace BlueTest3
{
    public abstract class PIOTest : Test
    {
        protected UInt32 pioMask;
        protected UInt32 value;
        private string reportStr;

        public abstract int Read();
        public abstract int Write();

        public PIOTest() : base()
        {
            reportStr = "";
        }

        public sealed override string getReport()
        {
            return reportStr;
        }

        public void setReport(string report)
        {
            reportStr = report;
        }

        /// <summary>
        /// Probes the device with a 32-bit PIO read. Only a BC_ARG_ERR result counts as
        /// unsupported, so any other outcome, including other failures, returns true.
        /// </summary>
        public static bool SupportExtended()
        {
            UInt32 direction = 0;
            UInt32 value = 0;

            return TestEngine.bccmdGetPio32(Test.engine.truetest_handle, ref direction, ref value) != (int)eBCRET.BC_ARG_ERR;
        }
    }
}
