using System;
using System.Windows.Controls;

namespace Talretec.Frame
{
    /// <summary>
    /// Represents the Progress Control.
    /// </summary>
    public class Progress : ProgressBar
    {
        /// <summary>
        /// Progress bar subtype kept under its own name for layout loading.
        /// </summary>
        public Progress()
        {
        }
    }
}
