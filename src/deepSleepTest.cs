/*
 * Runs the deep sleep radio test with one engine call. It takes no parameters and returns that
 * call's result code as it stands.
 */
namespace BlueTest3
{
    public class deepSleepTest : radioTest
    {
        public deepSleepTest()
            : base()
        {
            Name = "DEEP SLEEP";
            Id = 10;
            no_params = 0;
            enabled = true;
        }
        
        public override string getReport()
        {
            return "Radio Test Deep Sleep {0}";
        }

        public override int performTest()
        {
            return TestEngine.radiotestDeepSleep(Test.engine.truetest_handle);
        }
    }
}
