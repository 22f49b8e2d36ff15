// Stand-in for FirstFloor.ModernUI (ModernUI.WPF), which NuGet does not serve here: plain WPF windows
// with the members CAP_UI sets, and no modern styling. It compiles; WPF does not run on this machine.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace FirstFloor.ModernUI.Windows.Controls
{
    public class ModernDialog : Window
    {
        /// <summary>
        /// The dialog's buttons; null shows none.
        /// </summary>
        public IEnumerable<Button> Buttons { get; set; }
    }

    public class ModernWindow : Window
    {
        public bool IsTitleVisible { get; set; }
    }
}
