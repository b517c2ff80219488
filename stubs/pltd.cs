// Stand-in for the vendor's PLT tester DLL (pltd_*), with its header types. It works on the
// stand-in board of plt_board.cs: it finds the Golden Unit's port, checks that the GU answers on
// the port it is given, and reports its own version.
using System;
using System.Runtime.InteropServices;

public unsafe struct __pltd_general_params
{
    public int gu_com_port;
}

/// <summary>One device's outcome, as the DLL reports it through the callback.</summary>
public unsafe struct __pltd_dut_results
{
    public int dut;                 // 1 to 16, 0 for the GU
    public ulong bd_addr;
    public int code;
    public fixed sbyte status[128];
    public byte result;             // 1 pass, 0 fail
}

public unsafe struct __pltd_versions
{
    public fixed sbyte pltd_ver[32];
}

public static unsafe partial class Module1
{
    public const int PLTD_SUCCESS = 0;
    public const int PLTD_ERROR = 1;

    static bool pltd_open;
    static __pltd_general_params pltd_params;
    static __pltd_versions* pltd_versions_p;

    public static int pltd_init()
    {
        pltd_open = true;
        return PLTD_SUCCESS;
    }

    public static int pltd_close()
    {
        bool was_open = pltd_open;
        pltd_open = false;
        return was_open ? PLTD_SUCCESS : PLTD_ERROR;
    }

    public static int pltd_gu_com_find(int* gu_com_port)
    {
        if (!pltd_open || PltBoard.gu_port == 0)
            return PLTD_ERROR;
        *gu_com_port = PltBoard.gu_port;
        return PLTD_SUCCESS;
    }

    public static int pltd_set_general_params(__pltd_general_params* params_t)
    {
        if (!pltd_open)
            return PLTD_ERROR;
        pltd_params = *params_t;
        return PLTD_SUCCESS;
    }

    /// <summary>Asks the GU on the set port to blink its LED: fails when no GU answers there.</summary>
    public static int pltd_gu_check_led()
    {
        if (!pltd_open || pltd_params.gu_com_port == 0 || pltd_params.gu_com_port != PltBoard.gu_port)
            return PLTD_ERROR;
        return PLTD_SUCCESS;
    }

    public static __pltd_versions* pltd_get_versions()
    {
        if (pltd_versions_p == null)
        {
            pltd_versions_p = (__pltd_versions*)Marshal.AllocHGlobal(sizeof(__pltd_versions));
            pltd_copy_string("PLTD stand-in 1.0", pltd_versions_p->pltd_ver, 32);
        }
        return pltd_versions_p;
    }

    public static void pltd_copy_string(string text, sbyte* buffer, int size)
    {
        int i = 0;
        for (; i < text.Length && i < size - 1; i++)
            buffer[i] = (sbyte)text[i];
        buffer[i] = 0;
    }
}
