/*
 * Carries a filter string and its format as the payload of a file-filter event.
 */
using System;

namespace LandaRix
{
    public class FileFilterEventArgs : EventArgs
    {
        public eFilterFormat format;
        public string text;

        /// <summary>
        /// Stores both arguments unchanged, with no validation, so text may be null.
        /// </summary>
        public FileFilterEventArgs(string filterData, eFilterFormat dataFormat)
        {
            this.format = dataFormat;
            this.text = filterData;
        }
    }
}
