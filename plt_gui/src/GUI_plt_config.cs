/*
 * Holds the tool's parameters in managed form and converts them to and from the native
 * __cfg_params structure that the CFG DLL fills and saves. from_params copies a loaded structure
 * in and turns each byte flag into a bool. to_params writes the same fields back, with each flag
 * as 1 or 0. The mult_runs, vbat_uart, retest_failed_ask and uart_check_baud_rate fields have no
 * place in the structure, so they live only in memory. bd_addr_left and bd_addr_text derive what
 * the main window shows for the BD address range.
 */
using System;

namespace plt_gui
{
    public class _GUI_plt_mult_runs
    {
        /// <summary>
        /// Run-repeat options: START sets curr_run to 1, and each finished run raises it by one
        /// until it reaches total_runs.
        /// </summary>
        public bool enable;
        public int total_runs;
        public int curr_run;
    }

    public class _GUI_plt_vbat_uart
    {
        public bool init;
        /// <summary>
        /// All 16 bits are set by default.
        /// </summary>
        public UInt16 duts = 0xFFFF;
    }

    /// <summary>
    /// The tool's parameters, as the CFG DLL reads them from the parameter XML, and the choices of
    /// the settings dialog.
    /// </summary>
    public class GUI_plt_config
    {
        public string xml_path = string.Empty;
        public string ic_name = string.Empty;
        public UInt16 active_duts;
        public UInt64 bd_addr_start;
        public UInt64 bd_addr_next;
        public UInt64 bd_addr_end;
        public uint stats_pass;
        public uint stats_fail;
        public uint stats_runs;
        public bool prod_tests;
        public bool mem_prog;
        public bool retest_failed;
        public bool retest_failed_ask;
        public _GUI_plt_mult_runs mult_runs = new _GUI_plt_mult_runs();
        public _GUI_plt_vbat_uart vbat_uart = new _GUI_plt_vbat_uart();
        public int uart_check_baud_rate = 3;     // index of the settings' list: 115200
        public bool com_enum;
        public bool gu_check;
        public bool vbat_uart_check;
        public bool uart_check;
        public int gu_com_port;
        public bool dbg_en;
        public string dbg_file = string.Empty;

        /// <summary>
        /// Indexed 0 to 5 by position, so index 3 gives 115200.
        /// </summary>
        public static readonly uint[] uart_baud_rates = { 9600, 19200, 57600, 115200, 1000000, 2000000 };

        public unsafe void from_params(__cfg_params* p, string xml_file)
        {
            xml_path = xml_file;
            // The native text is read up to its first NUL.
            ic_name = new string(p->ic_name);
            active_duts = p->active_duts;
            bd_addr_start = p->bd_addr_start;
            bd_addr_next = p->bd_addr_next;
            bd_addr_end = p->bd_addr_end;
            stats_pass = p->stats_pass;
            stats_fail = p->stats_fail;
            stats_runs = p->stats_runs;
            // A flag byte of any nonzero value counts as set.
            prod_tests = p->prod_tests_en != 0;
            mem_prog = p->mem_prog_en != 0;
            retest_failed = p->retest_failed_en != 0;
            com_enum = p->com_enum_en != 0;
            gu_check = p->gu_check_en != 0;
            vbat_uart_check = p->vbat_uart_en != 0;
            uart_check = p->uart_check_en != 0;
            gu_com_port = p->gu_com_port;
            dbg_en = p->dbg_en != 0;
            dbg_file = new string(p->dbg_file);
        }

        public unsafe void to_params(__cfg_params* p)
        {
            // The native buffer must have room for every character plus the closing NUL that
            // string_to_char writes.
            Module1.string_to_char(ic_name, p->ic_name);
            p->active_duts = active_duts;
            p->bd_addr_start = bd_addr_start;
            p->bd_addr_next = bd_addr_next;
            p->bd_addr_end = bd_addr_end;
            p->stats_pass = stats_pass;
            p->stats_fail = stats_fail;
            p->stats_runs = stats_runs;
            // Flags go back as exactly 1 or 0.
            p->prod_tests_en = (byte)(prod_tests ? 1 : 0);
            p->mem_prog_en = (byte)(mem_prog ? 1 : 0);
            p->retest_failed_en = (byte)(retest_failed ? 1 : 0);
            p->com_enum_en = (byte)(com_enum ? 1 : 0);
            p->gu_check_en = (byte)(gu_check ? 1 : 0);
            p->vbat_uart_en = (byte)(vbat_uart_check ? 1 : 0);
            p->uart_check_en = (byte)(uart_check ? 1 : 0);
            p->gu_com_port = gu_com_port;
            p->dbg_en = (byte)(dbg_en ? 1 : 0);
            Module1.string_to_char(dbg_file, p->dbg_file);
        }

        /// <summary>The BD addresses left: from the next one to the end, both included.</summary>
        public UInt64 bd_addr_left
        {
            // Both ends count, so next 0x10 and end 0x1F leave 16. Once next passes end the result
            // is 0, not a wrapped difference.
            get { return bd_addr_next > bd_addr_end ? 0 : bd_addr_end - bd_addr_next + 1; }
        }

        public static string bd_addr_text(UInt64 bd_addr)
        {
            // X12 pads the value to at least 12 hex digits, and the pattern puts a colon after
            // every pair except the last, so 0x1A2B3C becomes 00:00:00:1A:2B:3C.
            return System.Text.RegularExpressions.Regex.Replace(bd_addr.ToString("X12"), "(..)(?!$)", "$1:");
        }
    }
}
