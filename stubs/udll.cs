// Stand-in for the vendor's UART programming DLL (udll_*), with its header types. It programs the
// Golden Unit of the stand-in board (plt_board.cs): udll_start_prog runs on a thread of its own,
// reads the given firmware file and, by the device parameters, erases the GU's SPI flash and
// writes the image there in chunks, or loads it into the GU's RAM. Each stage is reported through
// the registered callback with what happened: no GU on the port, a missing or empty file, or OK.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

public enum __UDLL_RETURN_CODES
{
    UDLL_RET_DUT_NOT_CONNECTED = -1,
    UDLL_RET_OK = 0,
    UDLL_RET_FILE_ERROR = 1,
    UDLL_RET_ERASE_ERROR = 2,
    UDLL_RET_PROG_ERROR = 3,
    UDLL_RET_BAUD_CHANGE_FAIL = 4,
    UDLL_RET_ERASE_OK = 5,
    UDLL_RET_PROG_OK = 6,
    UDLL_RET_NO_ACK_FROM_HOST = 7
}

public enum __udll_mem_type
{
    UDLL_MEM_RAM = 0,
    UDLL_MEM_SPI = 1
}

public unsafe struct __udll_params
{
    public int mode;
    public uint com_port;
    public uint baud_rate;
    public ushort chunk_size;
    public byte auto_reset;
    /// <summary>void callback(uint com_port_number, int status, void* data, uint data_len)</summary>
    public IntPtr callback;
    public fixed sbyte file[260];
}

public struct __udll_dev_params
{
    public __udll_mem_type mem_type;
}

public unsafe struct __udll_fw_versions
{
    public fixed sbyte udll_ver[32];
    public fixed sbyte flash_prog_ver[32];
}

public static unsafe partial class Module1
{
    static bool udll_open;
    static __udll_params udll_params;
    static __udll_dev_params udll_dev_params;

    public static int udll_init()
    {
        udll_open = true;
        return 0;
    }

    public static int udll_close()
    {
        bool was_open = udll_open;
        udll_open = false;
        return was_open ? 0 : 1;
    }

    public static int udll_get_versions(__udll_fw_versions* versions_t)
    {
        pltd_copy_string("UDLL stand-in 1.0", versions_t->udll_ver, 32);
        pltd_copy_string("FLASH PROG stand-in 1.0", versions_t->flash_prog_ver, 32);
        return 0;
    }

    /// <summary>The device parameters go back to a RAM load until udll_set_device_params.</summary>
    public static int udll_set_prog_params(__udll_params* params_t)
    {
        if (!udll_open || params_t->mode != 1)
            return 1;
        udll_params = *params_t;
        udll_dev_params = new __udll_dev_params();
        return 0;
    }

    public static int udll_set_device_params(__udll_dev_params* device_params_t)
    {
        if (!udll_open)
            return 1;
        udll_dev_params = *device_params_t;
        return 0;
    }

    public static int udll_start_prog()
    {
        if (!udll_open || udll_params.callback == IntPtr.Zero)
            return 1;
        __udll_params prog = udll_params;
        __udll_dev_params dev = udll_dev_params;
        string file;
        fixed (sbyte* name = udll_params.file)
            file = new string(name);
        new Thread(() => udll_run_prog(prog, dev, file)) { IsBackground = true }.Start();
        return 0;
    }

    static void udll_run_prog(__udll_params prog, __udll_dev_params dev, string file)
    {
        var callback = (delegate* unmanaged[Cdecl]<uint, int, void*, uint, void>)prog.callback;
        if (prog.auto_reset != 0)
            PltBoard.gu_reset();
        if (prog.com_port == 0 || prog.com_port != PltBoard.gu_port)
        {
            callback(prog.com_port, (int)__UDLL_RETURN_CODES.UDLL_RET_DUT_NOT_CONNECTED, null, 0);
            return;
        }
        byte[] image = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
        if (image.Length == 0)
        {
            callback(prog.com_port, (int)__UDLL_RETURN_CODES.UDLL_RET_FILE_ERROR, null, 0);
            return;
        }
        if (dev.mem_type == __udll_mem_type.UDLL_MEM_RAM)
        {
            PltBoard.gu_ram = image;
        }
        else
        {
            // the flash programmer that writes the SPI flash takes the GU's RAM
            PltBoard.gu_ram = null;
            PltBoard.gu_flash_erase();
            callback(prog.com_port, (int)__UDLL_RETURN_CODES.UDLL_RET_ERASE_OK, null, 0);
            int chunk = prog.chunk_size == 0 ? image.Length : prog.chunk_size;
            for (int offset = 0; offset < image.Length; offset += chunk)
            {
                byte[] part = new byte[Math.Min(chunk, image.Length - offset)];
                Array.Copy(image, offset, part, 0, part.Length);
                PltBoard.gu_flash_write(part);
            }
        }
        fixed (byte* data = image)
            callback(prog.com_port, (int)__UDLL_RETURN_CODES.UDLL_RET_PROG_OK, data, (uint)image.Length);
    }
}
