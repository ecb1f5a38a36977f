using System.Windows.Controls;

namespace Talretec.Frame
{
    /// <summary>
    /// Represents the ComboSpin Control.
    /// </summary>
    public class ComboSpin : ComboBox
    {
        /// <summary>
        /// Combo box subtype kept under its own name for layout loading.
        /// </summary>
        public ComboSpin()
        {
        }
    }
}
