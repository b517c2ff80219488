// Stand-in for the PLT tester board and the devices wired to it (the Golden Unit and the DUTs).
// It is not the vendor's hardware: it keeps the board's wiring, read from environment variables,
// so that the DLL stand-ins and the COM port stand-in work on the same plain device.
//   PLT_BOARD_PORTS  the board's COM ports, comma separated (default COM3,COM4,COM5,COM6)
//   PLT_GU_PORT      the port on which the Golden Unit answers (default COM4; empty: no GU)
using System;
using System.Collections.Generic;
using System.Linq;

public static class PltBoard
{
    static readonly HashSet<string> open_ports = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    static string setting(string name, string default_value)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return value == null ? default_value : value.Trim();
    }

    public static string[] ports
    {
        get
        {
            return setting("PLT_BOARD_PORTS", "COM3,COM4,COM5,COM6")
                .Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }

    public static bool port_exists(string name)
    {
        return ports.Contains(name, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>The GU's port number, or 0 when no GU is wired to the board.</summary>
    public static int gu_port
    {
        get
        {
            string gu = setting("PLT_GU_PORT", "COM4");
            int n;
            if (!port_exists(gu) || !gu.StartsWith("COM", StringComparison.OrdinalIgnoreCase)
                || !int.TryParse(gu.Substring(3), out n))
                return 0;
            return n;
        }
    }

    public static bool open_port(string name)
    {
        lock (open_ports) return port_exists(name) && open_ports.Add(name);
    }

    public static void close_port(string name)
    {
        lock (open_ports) open_ports.Remove(name);
    }
}
