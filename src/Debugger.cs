using System.IO;

namespace Agilent.BasebandStudio.N5103.Hardware
{
	public class Debugger
	{
		#region  DEBUGGING

		private StreamWriter mStrWr;
		private long mTicks = 0;
		private static  Debugger mDeb = null;

		private Debugger()
		{
			// Opens in append mode, so lines from earlier runs stay in the file.
			mStrWr = new StreamWriter("Debugger.log", true);
			mTicks = System.DateTime.Now.Ticks;
		}

		/// <summary>
		/// Writes the message on its own line of Debugger.log, after the ticks elapsed since the previous message.
		/// </summary>
		public static void Log(string Message)
		{
			// The first call creates the writer, so the first logged delta counts from that
			// moment.
			if (mDeb == null)
				mDeb = new Debugger();

			long ticks = System.DateTime.Now.Ticks;
			mDeb.mStrWr.WriteLine((ticks - mDeb.mTicks) + " " + Message);
			mDeb.mStrWr.Flush();
			mDeb.mTicks = ticks;
		}

		#endregion
	}
}
