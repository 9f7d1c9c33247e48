/*
 * Runs the CTS/RTS loopback radio test. It takes no parameters and returns the engine's result
 * code directly.
 */
namespace BlueTest3
{
    public class ctsRtsLBTest : radioTest
    {
        public ctsRtsLBTest()
            : base()
        {
            Name = "CTS RTS LB";
            Id = 42;
            no_params = 0;
            enabled = true;
        }

        public override string getReport()
        {
            return "Radio Test CTS/RTS LB {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestCtsRtsLb(Test.engine.truetest_handle);
        }
    }
}
