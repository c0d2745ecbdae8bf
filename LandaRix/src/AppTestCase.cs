namespace LandaRix
{
    /// <summary>
    /// Application test case interface
    /// </summary>
    internal interface AppTestCase
    {
        /// <summary>
        /// Test entry points for the application.
        /// </summary>
        void test1();
        void test2();
    }
}
