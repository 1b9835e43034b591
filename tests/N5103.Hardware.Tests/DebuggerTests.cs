/*
 * Checks that Debugger.Log appends each message to Debugger.log as one line of digits, a space and
 * the message, in call order.
 */
using System;
using System.IO;
using Agilent.BasebandStudio.N5103.Hardware;
using Xunit;

namespace N5103.Hardware.Tests
{
    public class DebuggerTests
    {
        [Fact]
        public void LoggedMessagesAreWrittenInOrder()
        {
            string first = "first " + Guid.NewGuid();
            string second = "second " + Guid.NewGuid();

            Debugger.Log(first);
            Debugger.Log(second);

            string[] lines;
            // FileShare.ReadWrite allows reading while another handle may still have the log open;
            // the GUIDs stop lines from earlier runs matching the last two lines.
            using (StreamReader reader = new StreamReader(new FileStream("Debugger.log", FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                lines = reader.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
            }
            Assert.Matches("^[0-9]+ " + first + "$", lines[lines.Length - 2].TrimEnd('\r'));
            Assert.Matches("^[0-9]+ " + second + "$", lines[lines.Length - 1].TrimEnd('\r'));
        }
    }
}
