// Stand-in for ts-flash.exe, the command line tool that talks to the safety device's bootloader
// over a COM port. It answers each command the way the device would, from the device state it
// keeps in a state file (TSFLASH_STATE, else ts-flash.state beside this program; created with one
// master device on COM1 and two I/O slaves when missing). Commands (as 006 sends them):
//   -p <port> -mbl                     connect to the master's bootloader
//   -p <port> -csl                     connect to the slaves' bootloader, list the slave addresses
//   -p <port> [-sl <address>] -i       print the hardware info of the master or a slave
//   -p <port> [-sl <address>] -f <pud> update the firmware from a package file (lines "Label: value"
//                                      with the info labels; the ids present must match the device)
//   -p <port> -r CONFSTICK             format the configuration stick
//   -p <port> -gaddr 0x2000 0x102000   restart the master; -p <port> -res restarts the slaves
// Exit codes: 0 done, 1 bad command, 2 no device on the port, 3 no bootloader connection,
// 4 no such slave, 5 package file missing or not for this device.
// The state file holds key=value lines; e.g. "master.Last Error uC1=ERR: 0x05 (5)" gives the master an
// error (a restart clears it), "port=2" moves the device to COM2.
namespace TsFlash
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    internal static class Program
    {
        private static readonly string[] InfoLabels =
        {
            "Vendor-ID", "Group-ID", "Family-ID", "Device-ID", "FW-Version uC1", "FW-Version uC2",
            "HW-Version", "Last Error uC1", "Last Error uC2", "CRC-Value uC1"
        };

        private static readonly Dictionary<string, string> State = new Dictionary<string, string>();

        private static int Main(string[] args)
        {
            string stateFile = Environment.GetEnvironmentVariable("TSFLASH_STATE");
            if (string.IsNullOrEmpty(stateFile))
            {
                stateFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ts-flash.state");
            }

            Load(stateFile);
            Console.WriteLine("ts-flash (device tool stand-in)");
            int result = Run(args.ToList());
            File.WriteAllLines(stateFile, State.Select(entry => entry.Key + "=" + entry.Value).ToArray());
            return result;
        }

        private static int Run(List<string> args)
        {
            int at = args.IndexOf("-p");
            if (at < 0 || at + 1 >= args.Count)
            {
                return Fail(1, "no port given");
            }

            if (args[at + 1] != State["port"])
            {
                return Fail(2, "no device answers on COM" + args[at + 1]);
            }

            string device = "master";
            at = args.IndexOf("-sl");
            if (at >= 0)
            {
                device = "slave" + int.Parse(args[at + 1], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                if (!State.ContainsKey(device + ".Device-ID"))
                {
                    return Fail(4, "no slave with address " + args[at + 1]);
                }
            }

            if (args.Contains("-mbl"))
            {
                State["connection"] = "master";
                Console.WriteLine("Connected to the bootloader of the master");
                return 0;
            }

            if (args.Contains("-csl"))
            {
                State["connection"] = "slave";
                Console.WriteLine("Connected to the bootloader of the slaves");
                foreach (string slave in Slaves())
                {
                    Console.WriteLine("Slaveadr: 0x" + int.Parse(slave, CultureInfo.InvariantCulture).ToString("X2", CultureInfo.InvariantCulture));
                }

                return 0;
            }

            if (State["connection"] == "none")
            {
                return Fail(3, "no bootloader connection, connect first");
            }

            if (args.Contains("-i"))
            {
                foreach (string label in InfoLabels)
                {
                    Console.WriteLine(label + ": " + State[device + "." + label]);
                }

                return 0;
            }

            if ((at = args.IndexOf("-f")) >= 0)
            {
                return Update(device, at + 1 < args.Count ? args[at + 1].Trim('"') : string.Empty);
            }

            if (args.Contains("-r") && args.Contains("CONFSTICK"))
            {
                State["confstick"] = "empty";
                Console.WriteLine("Confstick formatted");
                return 0;
            }

            if (args.Contains("-gaddr") || args.Contains("-res"))
            {
                foreach (string restarted in args.Contains("-res") ? Slaves().Select(slave => "slave" + slave) : new[] { "master" })
                {
                    State[restarted + ".Last Error uC1"] = "ERR: 0x00 (0)";
                    State[restarted + ".Last Error uC2"] = "ERR: 0x00 (0)";
                }

                State["connection"] = "none";
                Console.WriteLine("Device restarted");
                return 0;
            }

            return Fail(1, "unknown command");
        }

        private static int Update(string device, string pudPath)
        {
            if (!File.Exists(pudPath))
            {
                return Fail(5, "package file not found: " + pudPath);
            }

            var package = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(pudPath))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    package[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }

            foreach (string id in InfoLabels.Take(4))
            {
                string value;
                if (package.TryGetValue(id, out value) && value != State[device + "." + id])
                {
                    return Fail(5, "package is not for this device (" + id + " " + value + ")");
                }
            }

            foreach (string version in new[] { "FW-Version uC1", "FW-Version uC2" })
            {
                string value;
                if (package.TryGetValue(version, out value) || package.TryGetValue("FW-Version", out value))
                {
                    State[device + "." + version] = value;
                }
            }

            Console.WriteLine("Firmware updated: " + State[device + ".FW-Version uC1"]);
            return 0;
        }

        private static IEnumerable<string> Slaves()
        {
            return State.Keys.Where(key => key.StartsWith("slave", StringComparison.Ordinal) && key.EndsWith(".Device-ID", StringComparison.Ordinal))
                .Select(key => key.Substring(5, key.IndexOf('.') - 5)).OrderBy(address => int.Parse(address, CultureInfo.InvariantCulture));
        }

        private static int Fail(int exitCode, string message)
        {
            Console.WriteLine("Error " + exitCode.ToString(CultureInfo.InvariantCulture) + ": " + message);
            return exitCode;
        }

        private static void Load(string stateFile)
        {
            State["port"] = "1";
            State["connection"] = "none";
            State["confstick"] = "configured";
            AddDevice("master", "1");
            AddDevice("slave1", "161");
            AddDevice("slave2", "161");
            if (File.Exists(stateFile))
            {
                State.Clear();
                foreach (string line in File.ReadAllLines(stateFile))
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0)
                    {
                        State[line.Substring(0, separator)] = line.Substring(separator + 1);
                    }
                }
            }
        }

        private static void AddDevice(string device, string deviceId)
        {
            string[] values = { "1", "3", "16", deviceId, "V1.2.0", "V1.2.0", "V2.0", "ERR: 0x00 (0)", "ERR: 0x00 (0)", "0x5A3C96E1" };
            for (int i = 0; i < InfoLabels.Length; i++)
            {
                State[device + "." + InfoLabels[i]] = values[i];
            }
        }
    }
}
