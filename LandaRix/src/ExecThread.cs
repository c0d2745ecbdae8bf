/*
 * Runs a command string with Process.Start as an asynchronous task that needs no setup and cannot
 * be stopped; the started process is exposed through ExecProcess.
 */
using System;
using System.Diagnostics;

namespace LandaRix
{
    /// <summary>
    /// Summary description for ExecThread.
    /// </summary>
    public class ExecThread : AsynchTask
    {
        private String command= null;
        private Process execProcess = null;

        public ExecThread(String cmd)
        {
            command = cmd;
        }

        public Process ExecProcess
        {
            get { return execProcess; }
        }

        public override bool PreTask()
        {
            return true;
        }

        public override void StopTask()
        {
            // Do nothing
        }

        public override void AsynchRun()
        {
            // Any exception from starting the command is swallowed, and ExecProcess then stays
            // null.
            try
            {
                execProcess = Process.Start(command);
            }
            catch (Exception)
            {
            }
        }
    }
}
