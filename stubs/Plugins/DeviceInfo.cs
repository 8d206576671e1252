// Stand-in for Xam.Plugin.DeviceInfo (not served here): describes this machine.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static DeviceInfoImplementation Current { get; } = new DeviceInfoImplementation();
    }

    public class DeviceInfoImplementation
    {
        /// <summary>
        /// Platform here is System.PlatformID, unlike the plugin, whose Platform is its own enum of
        /// device platforms.
        /// </summary>
        public PlatformID Platform => Environment.OSVersion.Platform;

        public string Manufacturer => ReadDmi("sys_vendor");

        public string Model => ReadDmi("product_name") ?? RuntimeInformation.OSArchitecture.ToString();

        public string Version => Environment.OSVersion.Version.ToString();

        private static string ReadDmi(string name)
        {
            var path = Path.Combine("/sys/class/dmi/id", name);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }
    }
}
