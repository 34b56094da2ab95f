// Stand-in for System.Management (WMI), whose Mono version throws NotImplementedException. It
// answers the WMI queries the program makes ("SELECT a,b FROM Class" or "SELECT * FROM Class")
// for the classes below, from /etc/os-release, /proc, /sys and the X screen:
//   Win32_OperatingSystem  Caption, Version, TotalVisibleMemorySize (KB)
//   Win32_Processor        Name (one per physical processor)
//   Win32_BaseBoard        Manufacturer, Product
//   Win32_VideoController  Name, CurrentBitsPerPixel, CurrentHorizontalResolution, CurrentVerticalResolution
// A value the machine does not tell is null, as WMI gives it; a property the class does not have
// (or the query did not select) throws ManagementException "Not found".
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                if (!properties.TryGetValue(propertyName, out value))
                {
                    throw new ManagementException("Not found");
                }
                return value;
            }
        }
    }

    /// <summary>
    /// Unlike the library's collection, which also has Count and is disposable, this one can only
    /// be enumerated.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            // Only the bare "SELECT list FROM class" form matches, so a WHERE or any other clause
            // ends in ManagementException "Invalid query" here, while WMI's WQL accepts WHERE
            // clauses.
            Match query = Regex.Match(queryString, @"^\s*SELECT\s+(.+?)\s+FROM\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!query.Success)
            {
                throw new ManagementException("Invalid query");
            }
            List<Dictionary<string, object>> instances;
            switch (query.Groups[2].Value.ToLowerInvariant())
            {
                case "win32_operatingsystem": instances = OperatingSystems(); break;
                case "win32_processor": instances = Processors(); break;
                case "win32_baseboard": instances = BaseBoards(); break;
                case "win32_videocontroller": instances = VideoControllers(); break;
                // Only these four classes are answered; any other class name throws "Invalid
                // class", whereas WMI answers many more classes.
                default: throw new ManagementException("Invalid class");
            }
            string[] selected = query.Groups[1].Value.Split(',').Select(p => p.Trim()).ToArray();
            List<ManagementObject> objects = new List<ManagementObject>();
            foreach (Dictionary<string, object> instance in instances)
            {
                Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (KeyValuePair<string, object> property in instance)
                {
                    if (selected.Contains("*") || selected.Contains(property.Key, StringComparer.OrdinalIgnoreCase))
                    {
                        properties[property.Key] = property.Value;
                    }
                }
                foreach (string name in selected)
                {
                    if (name != "*" && !properties.ContainsKey(name))
                    {
                        throw new ManagementException("Invalid query");
                    }
                }
                objects.Add(new ManagementObject(properties));
            }
            return new ManagementObjectCollection(objects);
        }

        private static string ReadLine(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }

        // "key<separator>value" lines of a file, e.g. /proc/meminfo or /etc/os-release.
        private static string FindValue(string path, string key, char separator)
        {
            if (!File.Exists(path)) return null;
            foreach (string line in File.ReadAllLines(path))
            {
                int at = line.IndexOf(separator);
                if (at > 0 && line.Substring(0, at).Trim() == key)
                {
                    return line.Substring(at + 1).Trim().Trim('"');
                }
            }
            return null;
        }

        private static List<Dictionary<string, object>> OperatingSystems()
        {
            string memTotal = FindValue("/proc/meminfo", "MemTotal", ':');
            // Version here is the Linux kernel release, not the Windows version number WMI gives
            // for this class, and Caption falls back to "Linux" when os-release has no
            // PRETTY_NAME.
            return new List<Dictionary<string, object>>
            {
                new Dictionary<string, object>
                {
                    { "Caption", FindValue("/etc/os-release", "PRETTY_NAME", '=') ?? "Linux" },
                    { "Version", ReadLine("/proc/sys/kernel/osrelease") },
                    { "TotalVisibleMemorySize", memTotal == null ? (object)null : ulong.Parse(memTotal.Split(' ')[0]) }
                }
            };
        }

        // /proc/cpuinfo has one block per logical processor; WMI has one object per physical one.
        private static List<Dictionary<string, object>> Processors()
        {
            List<Dictionary<string, object>> processors = new List<Dictionary<string, object>>();
            HashSet<string> packages = new HashSet<string>();
            string name = null, package = "0";
            foreach (string line in File.ReadAllLines("/proc/cpuinfo").Concat(new[] { "" }))
            {
                int at = line.IndexOf(':');
                if (at > 0 && line.Substring(0, at).Trim() == "model name") name = line.Substring(at + 1).Trim();
                else if (at > 0 && line.Substring(0, at).Trim() == "physical id") package = line.Substring(at + 1).Trim();
                else if (line.Trim().Length == 0 && name != null)
                {
                    if (packages.Add(package))
                    {
                        processors.Add(new Dictionary<string, object> { { "Name", name } });
                    }
                    name = null;
                    package = "0";
                }
            }
            return processors;
        }

        private static List<Dictionary<string, object>> BaseBoards()
        {
            return new List<Dictionary<string, object>>
            {
                new Dictionary<string, object>
                {
                    { "Manufacturer", ReadLine("/sys/class/dmi/id/board_vendor") },
                    { "Product", ReadLine("/sys/class/dmi/id/board_name") }
                }
            };
        }

        // The graphics cards the kernel drives (/sys/class/drm/cardN), named by driver and PCI id;
        // with none, the X display itself. The first one shows the X screen, so it carries the
        // current mode.
        private static List<Dictionary<string, object>> VideoControllers()
        {
            List<Dictionary<string, object>> controllers = new List<Dictionary<string, object>>();
            if (Directory.Exists("/sys/class/drm"))
            {
                foreach (string card in Directory.GetDirectories("/sys/class/drm").Where(d => Regex.IsMatch(Path.GetFileName(d), @"^card\d+$")).OrderBy(d => d))
                {
                    string uevent = Path.Combine(card, "device/uevent");
                    string driver = FindValue(uevent, "DRIVER", '=');
                    string pciId = FindValue(uevent, "PCI_ID", '=');
                    controllers.Add(VideoController(((driver ?? Path.GetFileName(card)) + " " + pciId).Trim()));
                }
            }
            string display = Environment.GetEnvironmentVariable("DISPLAY");
            if (controllers.Count == 0 && !string.IsNullOrEmpty(display))
            {
                controllers.Add(VideoController("X display " + display));
            }
            if (controllers.Count > 0 && !string.IsNullOrEmpty(display))
            {
                System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.PrimaryScreen;
                controllers[0]["CurrentBitsPerPixel"] = (uint)screen.BitsPerPixel;
                controllers[0]["CurrentHorizontalResolution"] = (uint)screen.Bounds.Width;
                controllers[0]["CurrentVerticalResolution"] = (uint)screen.Bounds.Height;
            }
            return controllers;
        }

        private static Dictionary<string, object> VideoController(string name)
        {
            return new Dictionary<string, object>
            {
                { "Name", name },
                { "CurrentBitsPerPixel", null },
                { "CurrentHorizontalResolution", null },
                { "CurrentVerticalResolution", null }
            };
        }
    }
}
