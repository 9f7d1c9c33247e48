/*
 * Returns the engine's chip version result as the test result. It derives from Test rather than
 * radioTest and reports an empty string.
 */
namespace BlueTest3
{
    public class readChipVersionTest : Test
    {
        public readChipVersionTest()
            : base()
        {
            Name = "Read chip version";
            Id = 61;
            no_params = 0;
            enabled = true;
        }

        public override string getReport()
        {
            return "";
        }

        public override int performTest()
        {
            return Test.engine.getChipVersion();
        }
    }
}
