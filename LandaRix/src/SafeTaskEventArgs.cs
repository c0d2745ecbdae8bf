/*
 * Carries an arbitrary data object and a plain integer action code to event handlers.
 */
using System;
using System.Drawing.Printing;

namespace LandaRix
{
    public class SafeTaskEventArgs : EventArgs
    {
        public object threadData;
        public int action;

        public SafeTaskEventArgs(Object data, int action)
        {
            threadData = data;
            this.action = action;
        }
    }
}
