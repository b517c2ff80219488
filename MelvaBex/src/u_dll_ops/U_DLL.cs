/*
 * Loads a firmware image into a device through a native programming library, either to SPI flash
 * with an erase stage first or to RAM. _udll_load_fw builds a two-entry stage table with timeouts
 * scaled to the file size and baud rate, and fills the programming and device parameters. It
 * initializes the library, recreates two auto-reset events, runs runStates and then closes the
 * library whatever runStates returns. runStates sends the parameters and starts programming. For
 * each active stage it waits for udll_callback to post a status, maps that status with
 * _udll_check_dut_res and releases the callback through the write event. The events and the last
 * status are static and shared by all instances.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace u_dll_ops
{
    /// <summary>
    /// One stage of a U DLL programming run: active when execute is not 0, how long to wait for
    /// it, and its pass and fail codes.
    /// </summary>
    public struct _udll_proc_opts
    {
        public byte execute;
        public int op_timeout;
        public __UDLL_RETURN_CODES dut_res_ok;
        public __UDLL_RETURN_CODES dut_res_error;
    }

    public class U_DLL : System.IDisposable
    {
        /// <summary>
        /// Set this before calling _udll_load_fw: it is sent to the library as baud_rate and is
        /// also the divisor in timeout_calc_size.
        /// </summary>
        public uint baudRate;
        // events
        private static unsafe void* clbk_event_wr;
        /// <summary>
        /// udll_callback signals this and runStates waits on it; clbk_event_wr runs the other way.
        /// _reset_event_handlers closes and recreates both before a run.
        /// </summary>
        private static unsafe void* clbk_event_rd;

        // timeouts
        private int op_start_timeout = 3000;                // ms
        private int op_fw_ver_timeout = 5000;               // ms
        private int op_er_spi_timeout = 3000;               // ms
        /// <summary>
        /// A fixed margin added to the programming stage's computed timeout, so even a zero-size
        /// file gets a 5000 ms wait.
        /// </summary>
        private int timeout_add = 5000;                     // ms

        // DUT operation result 
        public static __UDLL_RETURN_CODES curr_dut_res;

        // NULL pointer for process array
        private static unsafe _udll_proc_opts* udll_proc_opts;

        // NULL pointer to versions
        private static unsafe __udll_fw_versions* udll_fw_version;

        private void release_managed_resources()
        {
        }

        /// <summary>
        /// This is sent as chunk_size. timeout_calc_size counts 4096-byte blocks instead and does
        /// not use this value.
        /// </summary>
        ushort spi_chunk_size = 0x0F78;

        public unsafe U_DLL(__udll_fw_versions* udll_fw_versions_t)
        {
            // The field is static, so a later instance replaces the pointer for all instances.
            // curr_dut_res is also reset for all of them.
            udll_fw_version = udll_fw_versions_t;
            curr_dut_res = __UDLL_RETURN_CODES.UDLL_RET_OK;
        }

        public MelvaBex._sys_ret_code _udll_init()
        {
            MelvaBex._sys_ret_code ret_code = MelvaBex._sys_ret_code.SYS_RET_OK;

            if (Module1.udll_init() != 0)
                ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;

            return ret_code;
        }

        public unsafe MelvaBex._sys_ret_code _udll_set_prog_params(__udll_params* udll_params_t)
        {
            MelvaBex._sys_ret_code ret_code = MelvaBex._sys_ret_code.SYS_RET_OK;

            if (udll_params_t == null)
            {
                MessageBox.Show("udll_params_t is NULL.\n" +
                "Error: " + "udll_params_t != nullptr" + "\n" +
                "File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\melvabex\\u_dll_operations.cpp" + "\n" +
                "Line: " + 58,
                "Production Line Tool - Golden Unit Firmware Upgrade",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                Module1.exit(1);
            }

            // mode is forced to 1 on the caller's struct, overwriting any value set before the
            // call, before the parameters go to the library.
            udll_params_t->mode = 1;

            if (Module1.udll_set_prog_params(udll_params_t) != 0)
                ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;

            return ret_code;
        }

        public unsafe MelvaBex._sys_ret_code _udll_set_device_params(__udll_dev_params* device_params_t)
        {
            MelvaBex._sys_ret_code ret_code = MelvaBex._sys_ret_code.SYS_RET_OK;

            if (device_params_t == null)
            {
                MessageBox.Show("device_params_t is NULL.\n" +
                "Error: " + "device_params_t != nullptr" + "\n" +
                "File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\melvabex\\u_dll_operations.cpp" + "\n" +
                "Line: " + 84,
                "Production Line Tool - Golden Unit Firmware Upgrade",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                Module1.exit(1);
            }

            if (Module1.udll_set_device_params(device_params_t) != 0)
                ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;

            return ret_code;
        }

        public MelvaBex._sys_ret_code _udll_start_prog()
        {
            MelvaBex._sys_ret_code ret_code = MelvaBex._sys_ret_code.SYS_RET_OK;

            if (Module1.udll_start_prog() != 0)
                ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;

            return ret_code;
        }

        public MelvaBex._sys_ret_code _udll_close()
        {
            MelvaBex._sys_ret_code ret_code = MelvaBex._sys_ret_code.SYS_RET_OK;

            // _udll_load_fw calls this after runStates, pass or fail, but not when init or the
            // event reset fails first.
            if (Module1.udll_close() != 0)
                ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;

            return ret_code;
        }

        /// <summary>
        /// Preconditions: udll_proc_opts_t points to at least two entries, since the loop reads
        /// exactly two, in order. udll_device_params_t may be null, which only skips sending device
        /// parameters. The waits use the events from _reset_event_handlers, so that must run first.
        /// </summary>
        public unsafe MelvaBex._sys_ret_code runStates(_udll_proc_opts* udll_proc_opts_t, __udll_params* udll_params_t, __udll_dev_params* udll_device_params_t)
        {
            MelvaBex._sys_ret_code ret_code = MelvaBex._sys_ret_code.SYS_RET_OK;

            // parameters cant be NULL
            if (udll_proc_opts_t == null)
            {
                MessageBox.Show("ERROR: udll_proc_opts_t is NULL.\n" +
                "Error: " + "udll_proc_opts_t != nullptr" + "\n" +
                "File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\melvabex\\u_dll_operations.cpp" + "\n" +
                "Line: " + 369,
                "Production Line Tool - Golden Unit Firmware Upgrade",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                Module1.exit(1);
            }

            if (udll_params_t == null)
            {
                MessageBox.Show("ERROR: udll_params_t is NULL.\n" +
                "Error: " + "udll_params_t != nullptr" + "\n" +
                "File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\melvabex\\u_dll_operations.cpp" + "\n" +
                "Line: " + 370,
                "Production Line Tool - Golden Unit Firmware Upgrade",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                Module1.exit(1);
            }

            if (_udll_set_prog_params(udll_params_t) != MelvaBex._sys_ret_code.SYS_RET_OK)
            {
                ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;
                return ret_code;
            }


            if (udll_device_params_t != null)
                if (_udll_set_device_params(udll_device_params_t) != MelvaBex._sys_ret_code.SYS_RET_OK)
                {
                    ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;
                    return ret_code;
                }

            // Programming starts only after both parameter sets are accepted; a failure in either
            // returns before the library is started.
            if (Module1.udll_start_prog() != 0)
            {
                ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;
                return ret_code;
            }

            // An entry with execute 0 is skipped. For a RAM load only entry 1 is waited for; for
            // SPI the erase stage and then the programming stage are waited for.
            for (byte j = 0; j < 2; j++)
            {
                _udll_proc_opts* udll_proc_opts = &udll_proc_opts_t[j];

                if (udll_proc_opts->execute != 0)
                {
                    // A stage that the callback does not release in time fails
                    if (Module1.WaitForSingleObject(clbk_event_rd, (uint)udll_proc_opts->op_timeout) != Module1.WAIT_OBJECT_0) // Wait here to be released by the callback function
                    {
                        ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;

                        return ret_code;
                    }

                    // This return leaves the write event unset, so the callback stays blocked
                    // until a later _reset_event_handlers sets the old write event.
                    if (_udll_check_dut_res(udll_proc_opts->dut_res_ok, udll_proc_opts->dut_res_error) != MelvaBex._sys_ret_code.SYS_RET_OK)
                    {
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
        /// Loads the firmware file into the GU on com_port: into its SPI flash, erased first
        /// (to_spi), or into its RAM.
        /// </summary>
        public unsafe MelvaBex._sys_ret_code _udll_load_fw(string file, int com_port, bool to_spi, bool auto_reset)
        {
            MelvaBex._sys_ret_code ret_code;
            __udll_params udll_params_t = new __udll_params();
            __udll_dev_params udll_device_params_t = new __udll_dev_params();
            _udll_proc_opts* udll_proc_opts_t = stackalloc _udll_proc_opts[2];
            // A missing file gives size 0. timeout_calc_size then returns 0 for a nonzero
            // baudRate, so the programming stage waits only timeout_add.
            uint size = System.IO.File.Exists(file) ? (uint)new System.IO.FileInfo(file).Length : 0;

            // The erase stage runs only for SPI. Its codes are filled in for RAM too but are never
            // read, because the stage is skipped.
            udll_proc_opts_t[0].execute = (byte)(to_spi ? 1 : 0);
            udll_proc_opts_t[0].op_timeout = op_er_spi_timeout;
            udll_proc_opts_t[0].dut_res_ok = __UDLL_RETURN_CODES.UDLL_RET_ERASE_OK;
            udll_proc_opts_t[0].dut_res_error = __UDLL_RETURN_CODES.UDLL_RET_ERASE_ERROR;
            udll_proc_opts_t[1].execute = 1;
            // Worked example: a 10000-byte file at 115200 baud to SPI gets 14000 ms from
            // timeout_calc_size plus 5000, so 19000 ms. The same file to RAM gets 1000 + 5000 =
            // 6000 ms.
            udll_proc_opts_t[1].op_timeout = (int)timeout_calc_size(size, baudRate, to_spi ? (uint)op_er_spi_timeout : 0) + timeout_add;
            udll_proc_opts_t[1].dut_res_ok = __UDLL_RETURN_CODES.UDLL_RET_PROG_OK;
            udll_proc_opts_t[1].dut_res_error = __UDLL_RETURN_CODES.UDLL_RET_PROG_ERROR;

            // the delegate stays alive in the GCHandle while the DLL may call it
            if (!udll_ch.IsAllocated)
                udll_ch = GCHandle.Alloc(new _UDLLCallBackDelegate(udll_callback));

            udll_params_t.com_port = (uint)com_port;
            udll_params_t.baud_rate = baudRate;
            udll_params_t.chunk_size = spi_chunk_size;
            udll_params_t.auto_reset = (byte)(auto_reset ? 1 : 0);
            // The pointer is made from the delegate held in udll_ch, the instance the GCHandle
            // keeps alive.
            udll_params_t.callback = Marshal.GetFunctionPointerForDelegate((_UDLLCallBackDelegate)udll_ch.Target);
            Module1.string_to_char(file, udll_params_t.file);
            udll_device_params_t.mem_type = to_spi ? __udll_mem_type.UDLL_MEM_SPI : __udll_mem_type.UDLL_MEM_RAM;

            // The events are recreated before the run so a signal or a blocked callback left by an
            // earlier failed run cannot satisfy this run's first wait. This early return skips
            // _udll_close.
            if (_udll_init() != MelvaBex._sys_ret_code.SYS_RET_OK || _reset_event_handlers() != MelvaBex._sys_ret_code.SYS_RET_OK)
                return MelvaBex._sys_ret_code.SYS_RET_ERROR;

            ret_code = runStates(udll_proc_opts_t, &udll_params_t, &udll_device_params_t);
            _udll_close();

            return ret_code;
        }

        /// <summary>
        /// Called by the DLL at each stage: keeps the status for runStates, releases it and waits
        /// until runStates has checked the stage.
        /// </summary>
        private static unsafe void udll_callback(uint com_port_number, Int32 status, void* data, uint data_len)
        {
            // the write event of this run: _reset_event_handlers may replace the field meanwhile
            void* event_wr = clbk_event_wr;
            // Any integer is accepted; _udll_check_dut_res decides what a value that differs from
            // the stage's pass code maps to.
            curr_dut_res = (__UDLL_RETURN_CODES)status;
            Module1.SetEvent(clbk_event_rd);
            // The wait has no timeout, which holds the thread that invoked the callback here until
            // runStates or _reset_event_handlers sets the write event.
            Module1.WaitForSingleObject(event_wr, Module1.INFINITE);
        }

        public unsafe MelvaBex._sys_ret_code _reset_event_handlers()

        {
            // each wait below, which releases a thread blocked on the old handle, ends after 500 ms
            uint release_timeout = 500;

            // Setting the old event and then waiting on it: with no other waiter, the wait takes
            // the signal back at once; if runStates is blocked on it, that thread gets the signal
            // and this wait times out.
            if (clbk_event_rd != null)
            {
                Module1.SetEvent(clbk_event_rd);

                Module1.WaitForSingleObject(clbk_event_rd, release_timeout);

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

            // This frees a callback still blocked from an earlier run before the handle is closed.
            // The callback waits on its own copy of the handle value.
            if (clbk_event_wr != null)
            {
                Module1.SetEvent(clbk_event_wr);

                Module1.WaitForSingleObject(clbk_event_wr, release_timeout);

                if (Module1.CloseHandle(clbk_event_wr) == 0)
                    return MelvaBex._sys_ret_code.SYS_RET_ERROR;

                clbk_event_wr = (void*)0;
            }

            clbk_event_wr = Module1.CreateEventW(null, 0, 0, null);

            return (clbk_event_wr == null) ? MelvaBex._sys_ret_code.SYS_RET_ERROR : MelvaBex._sys_ret_code.SYS_RET_OK;
        }

        public unsafe void _wait_single_DUT_state_change(uint timeout)
        {
            // The result of the wait is not checked. A successful wait resets the auto-reset read
            // event, so that signal is gone for runStates.
            Module1.WaitForSingleObject(clbk_event_rd, timeout);
        }

        /// <summary>
        /// Worked example: a stage expecting UDLL_RET_PROG_OK that gets a positive code at or below
        /// UDLL_RET_BAUD_CHANGE_FAIL, or UDLL_RET_NO_ACK_FROM_HOST, leaves UDLL_RET_PROG_ERROR in
        /// curr_dut_res. Any other mismatch, including zero or negative codes, leaves
        /// UDLL_RET_DUT_NOT_CONNECTED.
        /// </summary>
        public MelvaBex._sys_ret_code _udll_check_dut_res(__UDLL_RETURN_CODES dut_res_ok, __UDLL_RETURN_CODES dut_res_error)
        {
            __UDLL_RETURN_CODES new_dut_res = dut_res_ok;

            MelvaBex._sys_ret_code sys_ret_code = MelvaBex._sys_ret_code.SYS_RET_OK;


            if (dut_res_ok != curr_dut_res)
            {
                __UDLL_RETURN_CODES pstat = curr_dut_res;
                // These comparisons use the enum's underlying integer values, so the numeric order
                // of the codes decides which branch a status takes.
                if (pstat > 0)
                {
                    if ((pstat <= __UDLL_RETURN_CODES.UDLL_RET_BAUD_CHANGE_FAIL) || (pstat == __UDLL_RETURN_CODES.UDLL_RET_NO_ACK_FROM_HOST))
                    {
                        new_dut_res = dut_res_error;
                    }
                    else
                    {
                        new_dut_res = __UDLL_RETURN_CODES.UDLL_RET_DUT_NOT_CONNECTED;
                    }
                }
                else
                {
                    new_dut_res = __UDLL_RETURN_CODES.UDLL_RET_DUT_NOT_CONNECTED;
                }
                
                sys_ret_code = MelvaBex._sys_ret_code.SYS_RET_ERROR;
            }

            // curr_dut_res is overwritten with the mapped code, so after a failed stage callers
            // see that verdict rather than the raw status.
            curr_dut_res = new_dut_res;

            return sys_ret_code;
        }

        /// <summary>
        /// Returns ms. The transfer term is size * 10 / baud_rate rounded up to whole seconds,
        /// times 1000. The chunk term adds tmo_per_chunk for each whole 4096-byte block.
        /// </summary>
        public uint timeout_calc_size(uint size, uint baud_rate, uint tmo_per_chunk)
        {
            // When tmo_per_chunk is nonzero and size is not a multiple of 4096, 8192 bytes are
            // added first. Worked example: size 10000, baud_rate 115200, tmo_per_chunk 3000 gives
            // 10000 & 0x0FFF = 1808, so size becomes 18192. ceil(181920 / 115200) = 2 gives 2000
            // ms, and 18192 >> 12 = 4 gives 12000 ms, for a total of 14000.
            if (tmo_per_chunk != 0 && (size & 0x0FFF) != 0)
                size += 0x2000;

            return (uint)Math.Ceiling((size * 10.0) / baud_rate) * 1000 +
            (size >> 12) * tmo_per_chunk;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// release_managed_resources has an empty body, so disposing closes neither the static
        /// events nor udll_ch.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                release_managed_resources();
            }
        }

        /// <summary>
        /// Cdecl sets the calling convention of the function pointer made from this delegate in
        /// _udll_load_fw.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate void _UDLLCallBackDelegate(uint com_port_number,
                                                   Int32 status,
                                                   void* data,
                                                   uint data_len);

        /// <summary>
        /// The handle is static, so one handle and one delegate serve all instances and runs. It is
        /// allocated on first use in _udll_load_fw.
        /// </summary>
        public static GCHandle udll_ch = new GCHandle();

    }
}
