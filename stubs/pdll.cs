// Stand-in for the vendor's production test DLL (pdll_*), with its header types. It works on the
// Golden Unit of the stand-in board (plt_board.cs): pdll_perform_test boots what the GU holds on
// a thread of its own and reports each stage through the registered callback: start (is the GU
// on the device's port), COM init, then the firmware versions of the booted image.
using System;
using System.Runtime.InteropServices;
using System.Threading;

public enum __PDLL_RETURN_CODES
{
    PDLL_RET_OK = 0,
    PDLL_RET_DUT_NOT_CONNECTED,
    PDLL_RET_UNCORRECTABLE_ERROR,
    PDLL_RET_START_OK,
    PDLL_RET_START_ERROR,
    PDLL_RET_COM_INIT_OK,
    PDLL_RET_COM_INIT_ERROR,
    PDLL_RET_FW_VER_OK,
    PDLL_RET_FW_VER_ERROR
}

public enum __pdll_test_id
{
    PDLL_TEST_NONE = 0,
    PDLL_TEST_FW_VERSION = 1
}

public unsafe struct __pdll_fw_versions
{
    public fixed sbyte pdll_ver[32];
    public fixed sbyte app_ver[32];
    public fixed sbyte ble_ver[32];
}

/// <summary>What the GU said at a stage: the bytes of the booted image.</summary>
public struct __rx_stats
{
    public uint rx_bytes;
}

public unsafe struct __pdll_device
{
    public uint com_port;
    /// <summary>void callback(uint com_port_number, int status, __rx_stats* rx_stats)</summary>
    public IntPtr callback;
    public __pdll_fw_versions* fw_versions;
}

public static unsafe partial class Module1
{
    static bool pdll_open;
    static __pdll_device pdll_device;

    public static int pdll_init()
    {
        pdll_open = true;
        return 0;
    }

    public static int pdll_set_device_params(__pdll_device* device_t)
    {
        if (!pdll_open)
            return 1;
        pdll_device = *device_t;
        return 0;
    }

    public static int pdll_get_version(__pdll_fw_versions* versions_t)
    {
        pltd_copy_string("PDLL stand-in 1.0", versions_t->pdll_ver, 32);
        return 0;
    }

    public static int pdll_perform_test(__pdll_test_id test_id)
    {
        if (!pdll_open || test_id != __pdll_test_id.PDLL_TEST_FW_VERSION || pdll_device.callback == IntPtr.Zero)
            return 1;
        __pdll_device device = pdll_device;
        new Thread(() => pdll_run_test(device)) { IsBackground = true }.Start();
        return 0;
    }

    static void pdll_run_test(__pdll_device device)
    {
        var callback = (delegate* unmanaged[Cdecl]<uint, int, __rx_stats*, void>)device.callback;
        __rx_stats stats = new __rx_stats();
        if (device.com_port == 0 || device.com_port != PltBoard.gu_port)
        {
            callback(device.com_port, (int)__PDLL_RETURN_CODES.PDLL_RET_DUT_NOT_CONNECTED, &stats);
            return;
        }
        callback(device.com_port, (int)__PDLL_RETURN_CODES.PDLL_RET_START_OK, &stats);
        callback(device.com_port, (int)__PDLL_RETURN_CODES.PDLL_RET_COM_INIT_OK, &stats);

        byte[] image = PltBoard.gu_boot_image();
        stats.rx_bytes = (uint)image.Length;
        if (image.Length == 0)
        {
            callback(device.com_port, (int)__PDLL_RETURN_CODES.PDLL_RET_FW_VER_ERROR, &stats);
            return;
        }
        string app_ver, ble_ver;
        PltBoard.image_versions(image, out app_ver, out ble_ver);
        if (device.fw_versions != null)
        {
            pltd_copy_string(app_ver, device.fw_versions->app_ver, 32);
            pltd_copy_string(ble_ver, device.fw_versions->ble_ver, 32);
        }
        callback(device.com_port, (int)__PDLL_RETURN_CODES.PDLL_RET_FW_VER_OK, &stats);
    }
}
