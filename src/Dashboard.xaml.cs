/*
 * Dashboard control that binds to itself, lists a URL on port 5000 for each IPv4 address of active
 * Wi-Fi, Ethernet or virtual interfaces, and lets the user pick a folder, start and stop a Server
 * over it, and see connected clients. Its properties raise PropertyChanged so the XAML bindings
 * refresh. The server's ClientConnected event is passed to the UI thread before the client list is
 * touched. The Start handler checks the chosen folder with PathValidator, then awaits
 * File_server_init and Start_Server in that order, and only then marks the status Running.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;


namespace LinkOtter.actionXaml
{
    /// <summary>
    /// Interaction logic for Dashboard.xaml
    /// </summary>
    public  partial class Dashboard : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged

    {
        private ObservableCollection<string> ipAddresses;
        private ObservableCollection<string> connectedClients;
        private bool isServerRunning;
        private Server _server;

       
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Placeholder text shown before a folder is chosen; Open_Folder_Click puts it back when
        /// the dialog returns nothing.
        /// </summary>
        private string selectedFolderPath = "Select Directory Path";

        public string SelectedFolderPath
        {
            get => selectedFolderPath;
            set
            {
                // Raises PropertyChanged only on a real change, so assigning the same value causes
                // no binding refresh; ServerStatus below works the same way.
                if (selectedFolderPath != value)
                {
                    selectedFolderPath = value;
                    OnPropertyChanged(nameof(SelectedFolderPath));
                }
            }
        }
        private string serverStatus = "Inactive";
        public string ServerStatus
        {
            get => serverStatus;
            set
            {
                if (serverStatus != value)
                {
                    serverStatus = value;
                    OnPropertyChanged(nameof(ServerStatus));
                }
            }
        }
        /// <summary>
        /// Holds the nested NetworkInterface type declared below, not the System.Net one; the
        /// collection is created once and refilled in place, so the binding keeps the same
        /// instance.
        /// </summary>
        public ObservableCollection<NetworkInterface> NetworkInterfaces { get; set; } = new ObservableCollection<NetworkInterface>();

        public Dashboard()
        {
            InitializeComponent();
            _server = new Server();
            // Binding the control to itself lets the XAML reach SelectedFolderPath, ServerStatus,
            // NetworkInterfaces and ConnectedClients directly.
            DataContext = this;
            DisplayNetworkInterfaces();

            // Assigned after DataContext is set, so the setter's PropertyChanged lets the binding
            // pick up the new collection.
            ConnectedClients = new ObservableCollection<string>();
            // The event may fire off the UI thread; Dispatcher.InvokeAsync queues the update on
            // the UI thread, and the Contains check keeps each client string listed once.
            _server.ClientConnected += client => Dispatcher.InvokeAsync(() =>
            {
                if (!ConnectedClients.Contains(client))
                {
                    ConnectedClients.Add(client);
                }
            });
            ServerStatus = "Inactive";
            isServerRunning = false;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)


        {
            // Open the URL in the default browser
            try
            {
                // UseShellExecute lets the shell hand the URL to the default handler instead of
                // trying to start it as an executable.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = e.Uri.AbsoluteUri,
                    UseShellExecute = true
                });
                // Marked handled only when the launch succeeds; on failure the exception text is
                // shown instead.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Failed to open link: " + ex.Message);
            }
        }

        //Event handler for when the start button is pressed.
        private async void Start_Web_Server(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(SelectedFolderPath))
                {
                    System.Windows.MessageBox.Show("Please select a folder first");
                    return;
                }

                // Accepts a file URI whose parent directory or file exists, or any non-empty
                // string with no invalid path characters; anything that cannot be parsed as a URI
                // is rejected.
                if (!PathValidator.IsValidPath(SelectedFolderPath))
                {
                    System.Windows.MessageBox.Show("Please select a folder first");
                    return;
                }
                var path = SelectedFolderPath.Trim(); //Should never error since IsValidPath
                // Initialisation must finish before Start_Server is awaited; if either call
                // throws, the catch below shows the message and ServerStatus and isServerRunning
                // keep their previous values.
                await _server.File_server_init(path);
                await _server.Start_Server();
                ServerStatus = "Running";
                isServerRunning = true;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Failed to start server: " + ex.Message);
            }
        }


        //Event handler for when the stop button is pressed.
        private void Stop_Web_Server(object sender, RoutedEventArgs e)
        {
            try
            {
                if(_server == null)
                {
                    System.Windows.MessageBox.Show("Server is not initialized");
                    return;
                }
                // The status becomes Stopped only if Stop_Server returns without throwing.
                _server.Stop_Server();

                // Update UI
                ServerStatus = "Stopped";
                isServerRunning = false;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Failed to stop server: " + ex.Message);
            }
        }

        /// <summary>
        /// This will handle the opening of the file dialog. It references the filehandling class. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private  void Open_Folder_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            fileHandling fileHandling = new fileHandling();
            // A null or empty result means no folder was chosen.
            string result = fileHandling.OpenButton_Click();
            if (string.IsNullOrEmpty(result))
            {
                System.Windows.MessageBox.Show("Please select a folder");
                SelectedFolderPath = "Select Directory Path";
            }
            else
            {
                SelectedFolderPath = result;
            }
        }

        /// <summary>
        /// This function will get all the network interfaces that are currently active. (Virtual, Ethernet, Wireless)
        /// </summary>
        private void DisplayNetworkInterfaces()
        {
            try
            {
                NetworkInterfaces.Clear();
                // Fully qualified because the nested NetworkInterface class hides the System.Net
                // type inside Dashboard. Keeps interfaces that are Up and are either Wi-Fi or
                // Ethernet, or whose lower-cased description contains virtual, vethernet or
                // hyper-v.
                var activeInterfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                    .Where(ni => ni.OperationalStatus == OperationalStatus.Up &&
                           (ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ||
                            ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                            ni.Description.ToLower().Contains("virtual") ||
                            ni.Description.ToLower().Contains("vethernet") ||
                            ni.Description.ToLower().Contains("hyper-v")));

                foreach (var iface in activeInterfaces)
                {
                    // Only IPv4 addresses are kept; an interface with two IPv4 addresses yields
                    // two entries with the same Name.
                    var ipAddresses = iface.GetIPProperties().UnicastAddresses
                        .Where(ip => ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        .Select(ip => ip.Address.ToString());
                    foreach (var ip in ipAddresses)
                    {
                        NetworkInterfaces.Add(new NetworkInterface
                        {
                            Name = iface.Name,
                            Url = $"http://{ip}:5000"
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during enumeration is reported here, and entries added before the
                // failure stay in the list.
                System.Windows.MessageBox.Show($"Error Getting Network Interfaces: {ex.Message}", "Error");
            }
        }

        /// <summary>
        /// Plain data row for the interface list with no change notification, so editing a row
        /// after it is added would not refresh the UI.
        /// </summary>
        public class NetworkInterface
        {
            public string Name { get; set; }
            public string Url { get; set; }
        }

        public ObservableCollection<string> ConnectedClients { get => connectedClients; set { connectedClients = value;
                OnPropertyChanged(nameof(ConnectedClients));
            } }
    }


}
