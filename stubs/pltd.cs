// Stand-in for the vendor's PLT tester DLL (pltd_*), with its header types. It works on the
// stand-in board of plt_board.cs: it finds the Golden Unit's port, checks that the GU answers on
// the port it is given, sets VBAT and UART of the DUTs, checks their UART and runs their
// production tests, and reports its own version. Each device's outcome goes to the callback
// of the general parameters, from the DLL's own threads, and into a log file of that device for
// that operation, in PLT_LOG_DIR (default plt_logs in the temp folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

public unsafe struct __pltd_general_params
{
    public int gu_com_port;
    public ushort active_duts;          // a bit a DUT, bit 0 for DUT 1
    public ulong bd_addr_next;
    public ulong bd_addr_end;
    public uint uart_baud_rate;
    public ushort vbat_uart_duts;
    public byte vbat_uart_init;
    public byte prod_tests_en;
    public byte mem_prog_en;
    /// <summary>void callback(__pltd_dut_results* results)</summary>
    public IntPtr callback;
}

/// <summary>One device's outcome, as the DLL reports it through the callback.</summary>
public unsafe struct __pltd_dut_results
{
    public int dut;                 // 1 to 16, 0 for the GU
    public ulong bd_addr;
    public int code;
    public fixed sbyte status[128];
    public byte result;             // 1 pass, 0 fail
    public fixed sbyte log_file[260];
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
        if (!pltd_open)
            return PLTD_ERROR;
        bool answers = pltd_params.gu_com_port != 0 && pltd_params.gu_com_port == PltBoard.gu_port;
        pltd_report(0, 0, answers ? 0 : 4, answers ? "GU answers, LED blinks" : "No GU on COM" + pltd_params.gu_com_port,
                    "GU check on COM" + pltd_params.gu_com_port + "\n");
        return answers ? PLTD_SUCCESS : PLTD_ERROR;
    }

    /// <summary>Writes the device's log of this operation and hands its outcome to the callback.</summary>
    static void pltd_report(int dut, ulong bd_addr, int code, string status, string log)
    {
        string dir = Environment.GetEnvironmentVariable("PLT_LOG_DIR") ?? Path.Combine(Path.GetTempPath(), "plt_logs");
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, (dut == 0 ? "GU" : "DUT" + dut) + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "_" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".log");
        File.WriteAllText(file, log + status + "\n");
        __pltd_dut_results results = new __pltd_dut_results();
        results.dut = dut;
        results.bd_addr = bd_addr;
        results.code = code;
        results.result = (byte)(code == 0 ? 1 : 0);
        pltd_copy_string(status, results.status, 128);
        pltd_copy_string(file, results.log_file, 260);
        if (pltd_params.callback != IntPtr.Zero)
            ((delegate* unmanaged[Cdecl]<__pltd_dut_results*, void>)pltd_params.callback)(&results);
    }

    /// <summary>Runs work for each active DUT in the mask, each on a thread of its own, and waits.</summary>
    static void pltd_each_dut(ushort mask, Action<int> work)
    {
        List<Thread> threads = new List<Thread>();
        for (int dut = 1; dut <= 16; dut++)
        {
            int d = dut;
            if ((mask & pltd_params.active_duts & (1 << (dut - 1))) != 0)
                threads.Add(new Thread(() => work(d)) { IsBackground = true });
        }
        threads.ForEach(t => t.Start());
        threads.ForEach(t => t.Join());
    }

    public static int pltd_vbat_uart_set()
    {
        if (!pltd_open)
            return PLTD_ERROR;
        string init = pltd_params.vbat_uart_init != 0 ? "CPLD initialised, VBAT and UART reset.\n" : "";
        pltd_each_dut(0xFFFF, dut =>
        {
            bool on = (pltd_params.vbat_uart_duts & (1 << (dut - 1))) != 0;
            pltd_report(dut, 0, 0, on ? "VBAT on, UART on" : "VBAT off, UART off", "VBAT/UART\n" + init);
        });
        return PLTD_SUCCESS;
    }

    public static int pltd_uart_check()
    {
        if (!pltd_open)
            return PLTD_ERROR;
        string baud = pltd_params.uart_baud_rate.ToString();
        pltd_each_dut(0xFFFF, dut =>
        {
            bool fails = PltBoard.dut_fails(dut);
            pltd_report(dut, 0, fails ? 1 : 0, fails ? "No UART answer at " + baud + " baud" : "UART answers at " + baud + " baud",
                        "UART check at " + baud + " baud\n");
        });
        return PLTD_SUCCESS;
    }

    /// <summary>
    /// Each active DUT gets the next BD address of the range, in DUT order, while the range lasts;
    /// memory programming writes it, then the production tests run.
    /// </summary>
    public static int pltd_prod_tests()
    {
        if (!pltd_open)
            return PLTD_ERROR;
        ulong[] bd_addr = new ulong[17];
        ulong next = pltd_params.bd_addr_next;
        for (int dut = 1; dut <= 16; dut++)
        {
            if ((pltd_params.active_duts & (1 << (dut - 1))) != 0 && next <= pltd_params.bd_addr_end)
                bd_addr[dut] = next++;
        }
        pltd_each_dut(0xFFFF, dut =>
        {
            string log = "Production line run\n";
            if (bd_addr[dut] == 0)
            {
                pltd_report(dut, 0, 3, "No BD address left", log);
                return;
            }
            if (pltd_params.mem_prog_en != 0)
                log += "Memory programmed, BD address " + bd_addr[dut].ToString("X12") + "\n";
            bool fails = pltd_params.prod_tests_en != 0 && PltBoard.dut_fails(dut);
            if (pltd_params.prod_tests_en != 0)
                log += "Production tests run\n";
            pltd_report(dut, bd_addr[dut], fails ? 2 : 0, fails ? "Production tests failed" : "Done", log);
        });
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
