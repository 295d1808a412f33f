/*
 * Code-behind for a user control that only loads its XAML and sets no data context.
 */
using System.Windows.Controls;


namespace LinkOtter.actionXaml
{
    /// <summary>
    /// Interaction logic for Network_Interface.xaml
    /// </summary>
    public partial class Network_Interface : System.Windows.Controls.UserControl
    {
        public Network_Interface()
        {
            InitializeComponent();
        }
    }
}
