// Stand-in for the Unity engine: SystemInfo, facts about this machine.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static int processorCount => Environment.ProcessorCount;

        public static string processorType => RuntimeInformation.ProcessArchitecture.ToString();

        // MHz; the processor's clock isn't read here.
        public static int processorFrequency => 0;

        // MB of memory this process may use.
        public static int systemMemorySize => (int) (GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));

        public static string operatingSystem => RuntimeInformation.OSDescription;

        public static string deviceModel => Environment.MachineName;

        // A stable id for this machine and user.
        public static string deviceUniqueIdentifier
        {
            get
            {
                var machineId = "/etc/machine-id";
                var seed = File.Exists(machineId) ? File.ReadAllText(machineId).Trim() : Environment.MachineName;
                seed += "/" + Environment.UserName;
                using (var sha = SHA1.Create())
                    return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(seed))).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
