/*
 * Wraps the tester DLL's pltd_* calls in Module1 for the GUI. plt_gui_pltd_set_general_params
 * builds the run's parameter block from a GUI_plt_config and PltGuiStates.active_duts, and
 * registers plt_gui_pltd_callback as the DLL's result callback. Each result the DLL reports is
 * copied into a _pltd_res and passed to the window through the BackgroundWorker's ReportProgress.
 * A result that comes while the worker is not running is dropped.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace plt_gui
{
    /// <summary>
    /// One device's results on their way to the window. They are copied when set: the DLL's
    /// buffer is not kept once the callback returns, and the report reaches the window later.
    /// </summary>
    public unsafe class _pltd_res
    {
        public int dut;
        public UInt64 bd_addr;
        public int code;
        public string status;
        public bool pass;
        public string log_file;

        /// <summary>
        /// The property can only be set. Assigning a pointer copies every field at once, and the
        /// two fixed buffers are read up to their terminating zero.
        /// </summary>
        public __pltd_dut_results* pltd_dut_results_t
        {
            set
            {
                dut = value->dut;
                bd_addr = value->bd_addr;
                code = value->code;
                status = new string(value->status);
                // Any nonzero byte counts as a pass, not only 1.
                pass = value->result != 0;
                log_file = new string(value->log_file);
            }
        }
    }

    public class PLTD : IDisposable 
    {
        DBG dbg;
        BackgroundWorker worker; 

        /// <summary>
        /// The DLL calls through a plain cdecl function pointer, so the delegate's calling
        /// convention must match it.
        /// </summary>
        [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public unsafe delegate void _pltd_callback_delegate(__pltd_dut_results *pltd_dut_results_t);

        // kept here while the DLL may call it
        _pltd_callback_delegate pltd_callback_t;

        public PLTD(DBG dbg, BackgroundWorker worker)
        {
            this.dbg = dbg;
            this.worker = worker;
        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        public void plt_gui_pltd_init()
        {
            Module1.pltd_init();
        }

        public void plt_gui_pltd_close()
        {
            Module1.pltd_close();
        }

        public unsafe bool plt_gui_pltd_gu_com_find(ref int gu_com_port)
        {
            int port = 0;
            // A nonzero return means no Golden Unit was found. gu_com_port is then left as it was
            // and the method returns false.
            if (Module1.pltd_gu_com_find(&port) != 0)
                return false;
            gu_com_port = port;
            return true;
        }

        /// <summary>
        /// Hands the run's parameters to the DLL, this object's callback among them: the active
        /// DUTs are PltGuiStates.active_duts.
        /// </summary>
        public unsafe bool plt_gui_pltd_set_general_params(GUI_plt_config c)
        {
            __pltd_general_params pltd_general_params_t = new __pltd_general_params();

            // The delegate is created once and kept in the field. Later calls hand the DLL the
            // same pointer, and the field holds a reference to the delegate so it is not collected
            // while the DLL may still call it.
            if (pltd_callback_t == null)
                pltd_callback_t = new _pltd_callback_delegate(plt_gui_pltd_callback);
            pltd_general_params_t.gu_com_port = c.gu_com_port;
            pltd_general_params_t.active_duts = PltGuiStates.active_duts;
            pltd_general_params_t.bd_addr_next = c.bd_addr_next;
            pltd_general_params_t.bd_addr_end = c.bd_addr_end;
            // uart_check_baud_rate is an index into the uart_baud_rates table, not a rate itself.
            pltd_general_params_t.uart_baud_rate = GUI_plt_config.uart_baud_rates[c.uart_check_baud_rate];
            pltd_general_params_t.vbat_uart_duts = c.vbat_uart.duts;
            // Each bool becomes a byte, 1 for true and 0 for false. For example, prod_tests true
            // gives prod_tests_en 1.
            pltd_general_params_t.vbat_uart_init = (byte)(c.vbat_uart.init ? 1 : 0);
            pltd_general_params_t.prod_tests_en = (byte)(c.prod_tests ? 1 : 0);
            pltd_general_params_t.mem_prog_en = (byte)(c.mem_prog ? 1 : 0);
            pltd_general_params_t.callback = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(pltd_callback_t);
            // Returns true only when the DLL returns 0.
            return Module1.pltd_set_general_params(&pltd_general_params_t) == 0;
        }

        /// <summary>
        /// Runs on whatever thread the DLL calls from. For that reason it touches no controls and
        /// only hands a copy of the results to the worker.
        /// </summary>
        public unsafe void plt_gui_pltd_callback(__pltd_dut_results *pltd_dut_results_t)
        {
            _pltd_res pr;
            // A null results pointer is treated as fatal: a warning box is shown and the process
            // exits with code 1.
            if (pltd_dut_results_t == null)
            {
                MessageBox.Show(
                    "" +
                    "Error: " + "pltd_dut_results_t != nullptr" + "\n" +
                    "File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\plt_gui\\plt_gui_pltd_operations.cpp" + "\n" +
                    "Line: " + "123",
                    "CalveZa Production Line Tool", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Module1.exit(1);

            }
            // The copy is needed because the DLL's buffer is only valid until this callback
            // returns, while the report is handled later.
            pr = new _pltd_res();
            pr.pltd_dut_results_t = pltd_dut_results_t;
            if (worker != null)
            {
                if (worker.IsBusy)
                {
                    // The percentage is always 0. The window's ProgressChanged handler receives
                    // the _pltd_res as the event's UserState.
                    worker.ReportProgress(0, pr);
                }
            }
        }
    }
}
