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
		}

		public static void Log(string Message)
		{
		}

		#endregion
	}
}
