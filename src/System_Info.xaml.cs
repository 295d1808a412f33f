/*
 * Code-behind for the system information view: it binds a new SystemInfoViewModel and opens
 * hyperlinks in the default browser.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;

namespace LinkOtter.actionXaml
{
    public partial class System_Info : System.Windows.Controls.UserControl
{
    public System_Info()
    {
        InitializeComponent();
        // Each control instance gets its own view model, so the values are read when the control
        // is created.
        DataContext = new SystemInfoViewModel();
    }

    private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
    {
        // Open the URL in the default browser
        try
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri)
            {
                UseShellExecute = true
            });
        }
        catch (Exception ex)
        {
            System.Windows.MessageBox.Show("Unable to open link: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        // Set even when launching fails, so navigation stops after the error box either way.
        e.Handled = true;
    }


}

}
