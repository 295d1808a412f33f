/*
 * View model that reads the OS version, logical processor count, physical RAM and primary screen
 * size once, in its constructor, and exposes them as strings. Each setter raises PropertyChanged
 * only when the value changes. Because the values are read only at construction, they never
 * refresh afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace LinkOtter.actionXaml
{
    public class SystemInfoViewModel : System.ComponentModel.INotifyPropertyChanged
{
    private string _osVersion;
    private string _processorInfo;
    private string _totalRam;
    private string _screenResolution;

    public event PropertyChangedEventHandler PropertyChanged;

    public SystemInfoViewModel()
    {
        // Runs before any handler can subscribe, so these first assignments notify nobody;
        // bindings read the values when the instance becomes a DataContext.
        UpdateSystemInfo();
    }

    private void UpdateSystemInfo()
    {
        // Operating System Version
        OsVersion = Environment.OSVersion.ToString();

        // Processor Information
        ProcessorInfo = Environment.ProcessorCount + " Processors";

        // Total RAM
        try
        {
            // ComputerInfo comes from the Microsoft.VisualBasic assembly; any failure while
            // reading it falls through to the catch.
            ulong memoryBytes = new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory;
            // Divides the byte count by 1024 cubed and keeps two decimals; for example,
            // 17179869184 bytes gives 16.00 GB.
            TotalRam = $"{memoryBytes / (1024.0 * 1024 * 1024):F2} GB";
        }
        catch
        {
            // The bare catch covers every exception type, so construction still succeeds.
            TotalRam = "Unable to determine";
        }

        // Get Device Resolution
            ScreenResolution = $"{System.Windows.SystemParameters.PrimaryScreenWidth}x{System.Windows.SystemParameters.PrimaryScreenHeight}";

    }

    public string OsVersion
    {
        get => _osVersion;
        set
        {
            if (_osVersion != value)
            {
                _osVersion = value;
                OnPropertyChanged(nameof(OsVersion));
            }
        }
    }

    public string ProcessorInfo
    {
        get => _processorInfo;
        set
        {
            if (_processorInfo != value)
            {
                _processorInfo = value;
                OnPropertyChanged(nameof(ProcessorInfo));
            }
        }
    }

    public string TotalRam
    {
        get => _totalRam;
        set
        {
            if (_totalRam != value)
            {
                _totalRam = value;
                OnPropertyChanged(nameof(TotalRam));
            }
        }
    }

    public string ScreenResolution
    {
        get => _screenResolution;
        set
        {
            if (_screenResolution != value)
            {
                _screenResolution = value;
                OnPropertyChanged(nameof(ScreenResolution));
            }
        }
    }

    protected void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}

}
