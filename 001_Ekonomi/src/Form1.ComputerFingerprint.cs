/*
 * Reads machine details through WMI and packs them into three record objects. GetWin32Information
 * runs one WMI query per call and returns the first property value of the first result as a
 * string, or an empty string on any failure. Each of the three builders calls it once per field.
 * The soft print takes processor, memory, board vendor and video data; the hard print takes the
 * operating system's install date, serial number and caption; the OS record takes eight
 * operating-system properties. The two date fields are cut to their first 14 characters.
 */
using Microsoft.Win32;
using System;
using System.Management;
using System.Management.Instrumentation;

namespace Ekonomi
{
    public partial class Form1
    {
        /// <summary>
        /// Runs a WMI query on the given Win32 class and returns the first value found.
        /// </summary>
        /// <param name="Win32Class">First part of "SELECT 'instance' FROM 'Win32Class' " es. ("Win32_ComputerSystem" = SELECT 'Instance' FROM Win32_ComputerSystem) </param>
        /// <param name="Instance">'Instance'. </param>
        /// <returns>The Instance requested, or an empty string if it could not be read</returns>
        private string GetWin32Information(string Win32Class, string Instance)
        {

            // The query names a single property, so the first property of the first returned
            // object is taken as the answer. The using block disposes the searcher on every path,
            // including the early return from inside the loops.
            using (var mgmtClass = new ManagementObjectSearcher("SELECT " + Instance + " FROM " + Win32Class))
            {
                try
                {
                    foreach (var current_Management in mgmtClass.Get())
                    {
                        foreach (var Info in ((ManagementObject)current_Management).Properties)
                        {
                            // A null property value makes ToString throw, and the empty catch
                            // turns that into the empty-string result, as it does for any query
                            // error.
                            return Info.Value.ToString();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // Reached when the query returns no objects, when the first object has no properties,
            // or after an exception.
            return "";

        }
        /// <summary>
        /// Collects the hardware information used for the soft finger print.
        /// </summary>
        /// <returns>The soft finger print.</returns>
        private ComputerSoftFingerPrint GetComputerSoftFingerPrint()
        {

            var info = new ComputerSoftFingerPrint();

            info.NumberOfLogicalProcessors = GetWin32Information("Win32_ComputerSystem", "NumberOfLogicalProcessors");
            info.NumberOfProcessors = GetWin32Information("Win32_ComputerSystem", "NumberOfProcessors");
            info.SystemType = GetWin32Information("Win32_ComputerSystem", "SystemType");
            info.TotalPhysicalMemory = GetWin32Information("Win32_ComputerSystem", "TotalPhysicalMemory");
            info.MBVendor = GetWin32Information("Win32_ComputerSystemProduct", "Vendor");
            info.VideoCaption = GetWin32Information("Win32_VideoController", "Caption");
            info.ProcessorId = GetWin32Information("Win32_Processor", "ProcessorId");

            return info;
        }

        private ComputerHardFingerPrint GetComputerHardFingerPrint()
        {
            var info = new ComputerHardFingerPrint();

            info.InstallDate = GetWin32Information("Win32_OperatingSystem", "InstallDate");
            info.SerialNumber = GetWin32Information("Win32_OperatingSystem", "SerialNumber");
            info.OSCaption = GetWin32Information("Win32_OperatingSystem", "Caption");

            // WMI date strings carry date and time to the second in their first 14 characters,
            // followed by fractional seconds and a UTC offset; the cut keeps only date and time.
            // Shorter values, including the empty string after a failed read, are left as they
            // are.
            if (info.InstallDate.Length > 14)
            {
                info.InstallDate = info.InstallDate.Substring(0, 14);
            }
            return info;
        }

        private OSInformation GetOSInformation()
        {
            var info = new OSInformation();

            info.Caption = GetWin32Information("Win32_OperatingSystem", "Caption");
            info.CodeSet = GetWin32Information("Win32_OperatingSystem", "CodeSet");
            info.CSDVersion = GetWin32Information("Win32_OperatingSystem", "CSDVersion");
            info.LastBootUpTime = GetWin32Information("Win32_OperatingSystem", "LastBootUpTime");
            info.OSArchitecture = GetWin32Information("Win32_OperatingSystem", "OSArchitecture");
            info.Version = GetWin32Information("Win32_OperatingSystem", "Version");
            info.SystemDirectory = GetWin32Information("Win32_OperatingSystem", "SystemDirectory");
            info.WindowsDirectory = GetWin32Information("Win32_OperatingSystem", "WindowsDirectory");

            // Same 14-character cut as the install date in the hard print, leaving date and time
            // to the second.
            if (info.LastBootUpTime.Length > 14)
            {
                info.LastBootUpTime = info.LastBootUpTime.Substring(0, 14);
            }
            return info;
        }
    }
}
