// Stand-in for the PLT tester board and the devices wired to it (the Golden Unit and the DUTs).
// It is not the vendor's hardware: it keeps the board's wiring, read from environment variables,
// so that the DLL stand-ins and the COM port stand-in work on the same plain device.
//   PLT_BOARD_PORTS  the board's COM ports, comma separated (default COM3,COM4,COM5,COM6)
//   PLT_GU_PORT      the port on which the Golden Unit answers (default COM4; NONE: no GU)
//   PLT_GU_FLASH     the file that holds the GU's SPI flash (default plt_gu_flash.bin in the
//                    temp folder), so that a burnt image stays there for the next run
//   PLT_FAIL_DUTS    the DUTs that fail their UART check and production tests: DUT numbers,
//                    comma separated (default none)
using System;
using System.IO;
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

    public static bool dut_fails(int dut)
    {
        return Array.IndexOf(setting("PLT_FAIL_DUTS", "").Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries), dut.ToString()) >= 0;
    }

    public static bool open_port(string name)
    {
        lock (open_ports) return port_exists(name) && open_ports.Add(name);
    }

    public static void close_port(string name)
    {
        lock (open_ports) open_ports.Remove(name);
    }

    /// <summary>An image loaded into the GU's RAM; a reset clears it.</summary>
    public static byte[] gu_ram;

    static string gu_flash_file
    {
        get { return setting("PLT_GU_FLASH", Path.Combine(Path.GetTempPath(), "plt_gu_flash.bin")); }
    }

    public static void gu_reset()
    {
        gu_ram = null;
    }

    public static void gu_flash_erase()
    {
        File.WriteAllBytes(gu_flash_file, new byte[0]);
    }

    public static void gu_flash_write(byte[] chunk)
    {
        using (FileStream f = new FileStream(gu_flash_file, FileMode.Append))
            f.Write(chunk, 0, chunk.Length);
    }

    /// <summary>
    /// The versions that a firmware image reports: the first four bytes of the image's SHA-1 in
    /// hex make the application version, the next four the BLE version.
    /// </summary>
    public static void image_versions(byte[] image, out string app_ver, out string ble_ver)
    {
        byte[] hash;
        using (System.Security.Cryptography.SHA1 sha1 = System.Security.Cryptography.SHA1.Create())
            hash = sha1.ComputeHash(image);
        string hex = BitConverter.ToString(hash).Replace("-", "");
        app_ver = "APP " + hex.Substring(0, 8);
        ble_ver = "BLE " + hex.Substring(8, 8);
    }

    /// <summary>The image the GU boots: the one in its RAM, else the one in its flash.</summary>
    public static byte[] gu_boot_image()
    {
        if (gu_ram != null)
            return gu_ram;
        return File.Exists(gu_flash_file) ? File.ReadAllBytes(gu_flash_file) : new byte[0];
    }
}
