namespace BlueTest3
{
    /// <summary>
    /// Base class of the radio tests.
    /// </summary>
    public abstract class radioTest : Test
    {
        /// <summary>
        /// How long to wait for a radio test's HQ reply, in ms.
        /// </summary>
        public const int RADIOTEST_TIMEOUT = 1000;
    }
}
