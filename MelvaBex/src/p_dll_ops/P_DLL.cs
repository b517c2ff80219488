/*
 * Drives a native test library through a staged handshake to read a device's firmware versions.
 * _pdll_read_fw_versions builds a four-entry stage table, registers pdll_callback, initializes the
 * library and recreates two auto-reset events, then calls runStates. runStates sends the device
 * parameters, starts the test named by the first entry and walks the table. For each active stage
 * it waits on the read event, which the callback signals after storing the status. It then checks
 * that status with _pdll_check_dut_res and signals the write event the callback is blocked on. The
 * events, the last status and the versions pointer are static, so all instances share them.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace p_dll_ops
{
    /// <summary>
    /// One stage of a P DLL test: active when state is not 0 (the first entry's state is also the
    /// test id), how long to wait for it, and its pass and fail codes.
    /// </summary>
    public struct _pdll_proc_opts
    {
        public __pdll_test_id state;
        public int op_timeout;
        public __PDLL_RETURN_CODES test_result_ok;
        public __PDLL_RETURN_CODES test_result_error;
    }

    /// <summary>
    /// The wrapper methods turn any nonzero native return into SYS_RET_ERROR and zero into
    /// SYS_RET_OK, so the native code itself is not passed on to callers.
    /// </summary>
    public class P_DLL : IDisposable
    {
        // NULL pointer to versions
        private static unsafe __pdll_fw_versions* pdll_fw_versions;

        // events
        private static unsafe void* clbk_event_wr;
        /// <summary>
        /// pdll_callback signals this and runStates waits on it; clbk_event_wr runs the other way,
        /// letting runStates release the blocked callback. _reset_event_handlers closes and
        /// recreates both before a run.
        /// </summary>
        private static unsafe void* clbk_event_rd;

        // timeouts
        private int op_start_timeout = 3000;                // ms
        /// <summary>
        /// Together with op_start_timeout and op_fw_ver_timeout this becomes the wait limit, in ms,
        /// of one of the three active stages built by _pdll_read_fw_versions.
        /// </summary>
        private int op_com_init_timeout = 5000;             // ms
        private int op_fw_ver_timeout = 5000;               // ms

        // DUT operation result 
        private static __PDLL_RETURN_CODES curr_dut_res;

        // NULL pointer for process array
        private static unsafe _pdll_proc_opts* pdll_proc_opts;


        // class constructor
        public unsafe P_DLL(__pdll_fw_versions* pdll_fw_versions_t)
        {
            // The field is static, so constructing a later instance replaces the pointer for all
            // instances; _pdll_read_fw_versions hands it to the library in the device parameters.
            pdll_fw_versions = pdll_fw_versions_t;
        }

        private void release_managed_resources()
        {
        }

        public MelvaBex._sys_ret_code _pdll_init()
        {
            MelvaBex._sys_ret_code ret_code = MelvaBex._sys_ret_code.SYS_RET_OK;

            if (Module1.pdll_init() != 0)
                ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;

            return ret_code;
        }

        public unsafe MelvaBex._sys_ret_code _pdll_set_device_params(__pdll_device* pdll_device_t)
        {
            MelvaBex._sys_ret_code ret_code = MelvaBex._sys_ret_code.SYS_RET_OK;

            // A null pointer is reported in a warning box, and Module1.exit(1) is called before
            // the native call is reached.
            if (pdll_device_t == null)
            {
                MessageBox.Show("device_params_t is NULL.\n" +
                "Error: " + "pdll_device_t != nullptr" + "\n" +
                "File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\melvabex\\p_dll_operations.cpp" + "\n" +
                "Line: " + 58,
                "Production Line Tool - Golden Unit Firmware Upgrade",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                Module1.exit(1);
            }

            if (Module1.pdll_set_device_params(pdll_device_t) != 0)
                ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;

            return ret_code;
        }

        public MelvaBex._sys_ret_code _pdll_perform_test(__pdll_test_id test_id)
        {
            MelvaBex._sys_ret_code ret_code = MelvaBex._sys_ret_code.SYS_RET_OK;

            if (Module1.pdll_perform_test(test_id) != 0)
                ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;

            return ret_code;
        }

        /// <summary>
        /// Preconditions: pdll_proc_opts_t points to at least four entries, since the loop reads
        /// exactly four, and the first entry's state names the test to start. The waits use the
        /// events made by _reset_event_handlers, so that must run first, as it does in
        /// _pdll_read_fw_versions.
        /// </summary>
        public unsafe MelvaBex._sys_ret_code runStates(_pdll_proc_opts *pdll_proc_opts_t, __pdll_device *pdll_device_t)
        {
            MelvaBex._sys_ret_code ret_code = MelvaBex._sys_ret_code.SYS_RET_OK;

            // parameters cant be NULL
            if (pdll_proc_opts_t == null)
            {
                MessageBox.Show("ERROR: pdll_proc_opts_t is NULL.\n" +
                "Error: " + "pdll_proc_opts_t != nullptr" + "\n" +
                "File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\melvabex\\p_dll_operations.cpp" + "\n" +
                "Line: " + 185,
                "Production Line Tool - Golden Unit Firmware Upgrade",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                Module1.exit(1);
            }

            if (pdll_device_t == null)
            {
                MessageBox.Show("ERROR: pdll_device_t is NULL.\n" +
                "Error: " + "pdll_device_t != nullptr" + "\n" +
                "File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\melvabex\\p_dll_operations.cpp" + "\n" +
                "Line: " + 186,
                "Production Line Tool - Golden Unit Firmware Upgrade",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                Module1.exit(1);
            }

            // set params is the 1st step in p_dll process
            if (_pdll_set_device_params(pdll_device_t) != MelvaBex._sys_ret_code.SYS_RET_OK)
            {
                ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;
                return ret_code;
            }

            // Only the first entry's state starts the test. Later entries' state is read only to
            // decide whether to wait for that stage.
            if (Module1.pdll_perform_test(pdll_proc_opts_t->state) != 0)
            {
                ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;
                return ret_code;
            }

            // A NONE entry is skipped, not treated as an end marker. With the table from
            // _pdll_read_fw_versions, entries 0 to 2 are waited for in order and entry 3 is passed
            // over.
            for (byte j = 0; j < 4; j++)
            {
                _pdll_proc_opts *pdll_proc_opts = &pdll_proc_opts_t[j];

                if (pdll_proc_opts->state != __pdll_test_id.PDLL_TEST_NONE)
                {
                    // A stage that the callback does not release in time fails
                    if (Module1.WaitForSingleObject(clbk_event_rd, (uint)pdll_proc_opts->op_timeout) != Module1.WAIT_OBJECT_0) // Wait here to be released by the callback function
                    {
                        ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;
                        return ret_code;
                    }

                    // The callback stores curr_dut_res before it signals the read event, so the
                    // status compared here belongs to this stage.
                    if (_pdll_check_dut_res(pdll_proc_opts->test_result_ok, pdll_proc_opts->test_result_error) != MelvaBex._sys_ret_code.SYS_RET_OK)
                    {
                        // This return leaves the write event unset, so the callback stays blocked
                        // until a later _reset_event_handlers sets the old write event.
                        ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;
                        return ret_code;
                    }

                    // This releases the callback so the library can go on; the next stage's status
                    // can only arrive after this.
                    if (Module1.SetEvent(clbk_event_wr) == 0)
                    {
                        ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;
                        return ret_code;
                    }
                }
            }

            return ret_code;
        }

        /// <summary>
        /// Boots the GU on com_port and reads its firmware versions into the versions given to
        /// the constructor: start, COM init and version stages, each with its own timeout.
        /// </summary>
        public unsafe MelvaBex._sys_ret_code _pdll_read_fw_versions(int com_port)
        {
            __pdll_device pdll_device_t = new __pdll_device();
            // Four entries are needed because runStates reads four. The stack memory lasts for
            // this call, and runStates finishes before the call returns.
            _pdll_proc_opts* pdll_proc_opts_t = stackalloc _pdll_proc_opts[4];

            pdll_proc_opts_t[0].state = __pdll_test_id.PDLL_TEST_FW_VERSION;
            pdll_proc_opts_t[0].op_timeout = op_start_timeout;
            pdll_proc_opts_t[0].test_result_ok = __PDLL_RETURN_CODES.PDLL_RET_START_OK;
            pdll_proc_opts_t[0].test_result_error = __PDLL_RETURN_CODES.PDLL_RET_START_ERROR;
            pdll_proc_opts_t[1].state = __pdll_test_id.PDLL_TEST_FW_VERSION;
            pdll_proc_opts_t[1].op_timeout = op_com_init_timeout;
            pdll_proc_opts_t[1].test_result_ok = __PDLL_RETURN_CODES.PDLL_RET_COM_INIT_OK;
            pdll_proc_opts_t[1].test_result_error = __PDLL_RETURN_CODES.PDLL_RET_COM_INIT_ERROR;
            pdll_proc_opts_t[2].state = __pdll_test_id.PDLL_TEST_FW_VERSION;
            pdll_proc_opts_t[2].op_timeout = op_fw_ver_timeout;
            pdll_proc_opts_t[2].test_result_ok = __PDLL_RETURN_CODES.PDLL_RET_FW_VER_OK;
            pdll_proc_opts_t[2].test_result_error = __PDLL_RETURN_CODES.PDLL_RET_FW_VER_ERROR;
            // Only state is set here. runStates skips a NONE entry, so this entry's timeout and
            // codes are never read.
            pdll_proc_opts_t[3].state = __pdll_test_id.PDLL_TEST_NONE;

            // the delegate stays alive in the GCHandle while the DLL may call it
            if (!pdll_ch.IsAllocated)
                pdll_ch = GCHandle.Alloc(new _PDLLCallBackDelegate(pdll_callback));

            pdll_device_t.com_port = (uint)com_port;
            // The pointer is made from the delegate held in pdll_ch, so the library calls the same
            // instance the handle keeps alive.
            pdll_device_t.callback = Marshal.GetFunctionPointerForDelegate((_PDLLCallBackDelegate)pdll_ch.Target);
            pdll_device_t.fw_versions = pdll_fw_versions;

            // The events are recreated before the run so that a signal or a blocked callback left
            // by an earlier failed run cannot satisfy this run's first wait. If init fails, the ||
            // short-circuits and the reset is skipped.
            if (_pdll_init() != MelvaBex._sys_ret_code.SYS_RET_OK || _reset_event_handlers() != MelvaBex._sys_ret_code.SYS_RET_OK)
                return MelvaBex._sys_ret_code.SYS_RET_ERROR;

            return runStates(pdll_proc_opts_t, &pdll_device_t);
        }

        /// <summary>
        /// Called by the DLL at each stage: keeps the status for runStates, releases it and waits
        /// until runStates has checked the stage.
        /// </summary>
        private static unsafe void pdll_callback(uint com_port_number, Int32 status, __rx_stats* rx_stats)
        {
            // the write event of this run: _reset_event_handlers may replace the field meanwhile
            void* event_wr = clbk_event_wr;
            // Any integer is accepted. A value that matches neither the stage's pass code nor
            // PDLL_RET_DUT_NOT_CONNECTED later maps to PDLL_RET_UNCORRECTABLE_ERROR.
            curr_dut_res = (__PDLL_RETURN_CODES)status;
            Module1.SetEvent(clbk_event_rd);
            // The wait has no timeout, which holds the thread that invoked the callback here until
            // runStates or _reset_event_handlers sets the write event.
            Module1.WaitForSingleObject(event_wr, Module1.INFINITE);
        }

        public unsafe MelvaBex._sys_ret_code _reset_event_handlers()

        {
            // Setting the old event and then waiting up to 500 ms: if nobody waits on it, this
            // wait takes the signal back at once; if runStates is blocked on it, that thread gets
            // the signal and this wait ends after 500 ms.
            if (clbk_event_rd != null)
            {
                Module1.SetEvent(clbk_event_rd);

                Module1.WaitForSingleObject(clbk_event_rd, 500);

                if (Module1.CloseHandle(clbk_event_rd) == 0)
                    return MelvaBex._sys_ret_code.SYS_RET_ERROR;

                clbk_event_rd = (void*)0;
            }

            // CreateEventW(null, 0, 0, null) makes an unnamed, auto-reset, initially unsignalled
            // event, so one SetEvent releases one wait.
            clbk_event_rd = Module1.CreateEventW(null, 0, 0, null);

            if (clbk_event_rd == null)
            {
                return MelvaBex._sys_ret_code.SYS_RET_ERROR;
            }

            // The same release frees a callback still blocked from an earlier run before the
            // handle is closed. The callback waits on its own copy of the handle value.
            if (clbk_event_wr != null)
            {
                Module1.SetEvent(clbk_event_wr);

                Module1.WaitForSingleObject(clbk_event_wr, 500);

                if (Module1.CloseHandle(clbk_event_wr) == 0)
                    return MelvaBex._sys_ret_code.SYS_RET_ERROR;

                clbk_event_wr = (void*)0;
            }

            clbk_event_wr = Module1.CreateEventW(null, 0, 0, null);

            return (clbk_event_wr == null) ? MelvaBex._sys_ret_code.SYS_RET_ERROR : MelvaBex._sys_ret_code.SYS_RET_OK;
        }

        /// <summary>
        /// The result of the wait is not checked. A successful wait resets the auto-reset read
        /// event, so that signal is no longer there for runStates.
        /// </summary>
        public unsafe void _wait_single_DUT_state_change(uint timeout)
        {
            Module1.WaitForSingleObject(clbk_event_rd, timeout);
        }

        /// <summary>
        /// Worked example: a stage expecting PDLL_RET_START_OK that receives
        /// PDLL_RET_DUT_NOT_CONNECTED leaves PDLL_RET_START_ERROR in curr_dut_res, and any other
        /// wrong code leaves PDLL_RET_UNCORRECTABLE_ERROR. On a match the field is rewritten with
        /// the same pass code and SYS_RET_OK is returned.
        /// </summary>
        public MelvaBex._sys_ret_code _pdll_check_dut_res(__PDLL_RETURN_CODES dut_res_ok, __PDLL_RETURN_CODES dut_res_error)
        {
            __PDLL_RETURN_CODES new_dut_res = dut_res_ok;

            MelvaBex._sys_ret_code sys_ret_code = MelvaBex._sys_ret_code.SYS_RET_OK;


            if (dut_res_ok != curr_dut_res)
            {
                new_dut_res = ((curr_dut_res == __PDLL_RETURN_CODES.PDLL_RET_DUT_NOT_CONNECTED) ? dut_res_error : __PDLL_RETURN_CODES.PDLL_RET_UNCORRECTABLE_ERROR);
                sys_ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;
            }

            // curr_dut_res is overwritten with the mapped code, so after a failed stage it holds
            // that verdict rather than the raw status.
            curr_dut_res = new_dut_res;

            return sys_ret_code;
        }

        /// <summary>
        /// Neither Dispose path closes the static events or frees pdll_ch; they outlive the
        /// instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cdecl sets the calling convention of the function pointer made from this delegate in
        /// _pdll_read_fw_versions.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate void _PDLLCallBackDelegate(uint com_port_number,
                                                          Int32 status,
                                                          __rx_stats* rx_stats);

        /// <summary>
        /// The handle is static, so one handle and one delegate serve all instances and runs. It is
        /// allocated on first use in _pdll_read_fw_versions.
        /// </summary>
        public static GCHandle pdll_ch = new GCHandle();

    }
}
