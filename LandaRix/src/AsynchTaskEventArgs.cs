/*
 * Carries an asynchronous task's action kind and a float value, such as a print progress
 * percentage, to event handlers.
 */
using System;
using System.Drawing.Printing;

namespace LandaRix
{
    public class AsynchTaskEventArgs : EventArgs
    {
        public eAsynchTaskAction action;
        public float data;

        public AsynchTaskEventArgs(eAsynchTaskAction act, float value)
        {
            action = act;
            data = value;
        }
    }
}
