/*
 * Reports the OS version, app version, machine name and a device id as strings, read again on
 * every access.
 */
using System;
using System.IO;

namespace MelraRel.Android.GameFramework
{
    /// <summary>What the device says of itself, read from this machine.</summary>
    public static class EnvironmentInformation
    {
        public static string OSVersion => Environment.OSVersion.VersionString;

        /// <summary>
        /// ToString(3) keeps major.minor.build, for example 1.2.3.
        /// </summary>
        public static string AppVersion => typeof(EnvironmentInformation).Assembly.GetName().Version.ToString(3);

        public static string DeviceName => Environment.MachineName;

        /// <summary>
        /// Falls back to the machine name when the machine id file is absent.
        /// </summary>
        public static string DeviceId => File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
    }
}
