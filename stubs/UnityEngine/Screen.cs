// Stand-in of the Unity engine written for this project: Screen and SystemInfo with plain values (a
// portrait phone-sized screen; the machine the program runs on, without a graphics device).
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            // Fixed 720 by 1280, where Unity reports the real window or display size.
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }

        public static int sleepTimeout { get; set; }
    }

    public enum DeviceType
    {
        Desktop = 3
    }

    public static class SystemInfo
    {
        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        public static string deviceModel
        {
            get { return "PC"; }
        }

        public static DeviceType deviceType
        {
            get { return DeviceType.Desktop; }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        public static string processorType
        {
            get { return RuntimeInformation.ProcessArchitecture.ToString(); }
        }

        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        public static int graphicsDeviceID
        {
            get { return 0; }
        }

        public static string graphicsDeviceName
        {
            get { return "Null Device"; }
        }

        public static string graphicsDeviceVendor
        {
            get { return ""; }
        }

        public static string graphicsDeviceVersion
        {
            get { return ""; }
        }

        public static int graphicsMemorySize
        {
            get { return 0; }
        }
    }
}
