using System;
using Agilent.BasebandStudio.N5101A;
using Agilent.BasebandStudio.N5103.Hardware;
using Xunit;

namespace N5103.Hardware.Tests
{
    /// <summary>
    /// HgRealHw keeps its session and register maps in static fields: the tests that open the board run one at a time.
    /// </summary>
    [CollectionDefinition("Board", DisableParallelization = true)]
    public class BoardCollection
    {
    }

    internal static class Board
    {
        /// <summary>
        /// Opens the first N5101A as a caller of the library does, runs the job and releases the board.
        /// </summary>
        internal static void Run(Action<HgRealHw> job)
        {
            HgRealHw hw = new HgRealHw();
            // With no board found the index throws before the try, so there is nothing to dispose
            // and the job never runs.
            hw.CurrentN5101A = N5101AExplorer.Discover()[0];
            try
            {
                job(hw);
            }
            finally
            {
                // Disposing in finally releases the board even when an assertion fails, so the
                // next test in the collection can open it.
                hw.Dispose();
            }
        }
    }
}
