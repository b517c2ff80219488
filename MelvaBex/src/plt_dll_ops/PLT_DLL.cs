/*
 * Maps native pltd_* calls onto _sys_ret_code values: a nonzero native return becomes
 * SYS_CONFIG_ERROR and zero stays SYS_CONFIG_SUCCESS. A null pointer argument is not reported as
 * an error; it shows a warning box and ends the process with exit code 1. The class keeps no state
 * of its own, so any state between calls is kept by the native library.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MelvaBex;
namespace plt_dll_ops
{
	public class PLT_DLL : IDisposable
	{
		public PLT_DLL()
		{
		}

		/// <summary>
		/// Nothing is released here, so disposing leaves the native library open; only _pltd_close
		/// shuts it down.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		public _sys_ret_code _pltd_init()
		{
			_sys_ret_code result = _sys_ret_code.SYS_CONFIG_SUCCESS;
			if (Module1.pltd_init() != 0)
			{
				result = _sys_ret_code.SYS_CONFIG_ERROR;
			}
			return result;
		}

		public _sys_ret_code _pltd_close()
		{
			// The native close result is not inspected, so this method always reports success.
			Module1.pltd_close();
			return _sys_ret_code.SYS_CONFIG_SUCCESS;
		}

		public unsafe _sys_ret_code _GU_com_find(int* gu_com_port)
		{
			_sys_ret_code result = _sys_ret_code.SYS_CONFIG_SUCCESS;
			// A null pointer ends the process instead of returning an error, so callers must pass
			// a valid int address.
			if (gu_com_port == null)
			{
				MessageBox.Show("gu_com_port is NULL.\n" +
				"Error: " + "gu_com_port != nullptr" + "\n" +
				"File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\melvabex\\plt_dll_operations.cpp" + "\n" +
				"Line: " + "70",
				"Production Line Tool - Golden Unit Firmware Upgrade", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				Module1.exit(1);
			}
			if (Module1.pltd_gu_com_find(gu_com_port) != 0)
			{
				result = _sys_ret_code.SYS_CONFIG_ERROR;
			}
			return result;
		}

		public unsafe _sys_ret_code _pltd_set_general_params(__pltd_general_params* pltd_general_params_t)
		{
			_sys_ret_code result = _sys_ret_code.SYS_CONFIG_SUCCESS;
			// The same rule applies here: null params terminate the process and are never returned
			// as SYS_CONFIG_ERROR.
			if (pltd_general_params_t == null)
			{
				MessageBox.Show("pltd_general_params_t is NULL.\n" +
				"Error: " + "pltd_general_params_t != nullptr" + "\n" +
				"File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\melvabex\\plt_dll_operations.cpp" + "\n" +
				"Line: " + "94",
				"Production Line Tool - Golden Unit Firmware Upgrade", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				Module1.exit(1);
			}
			if (Module1.pltd_set_general_params(pltd_general_params_t) != 0)
			{
				result = _sys_ret_code.SYS_CONFIG_ERROR;
			}
			return result;
		}

		public _sys_ret_code _pltd_GU_check_LED()
		{
			_sys_ret_code result = _sys_ret_code.SYS_CONFIG_SUCCESS;
			if (Module1.pltd_gu_check_led() != 0)
			{
				result = _sys_ret_code.SYS_CONFIG_ERROR;
			}
			return result;
		}

		public unsafe _sys_ret_code _pltd_get_versions(__pltd_versions** pltd_versions_t)
		{
			_sys_ret_code result = _sys_ret_code.SYS_CONFIG_SUCCESS;
			// The native pointer is written to the caller's slot even when it is null, so the slot
			// is overwritten on failure too, and a null pointer is the only error signal.
			__pltd_versions* ptr = Module1.pltd_get_versions();
			*pltd_versions_t = ptr;
			if (ptr == null)
			{
				result = _sys_ret_code.SYS_CONFIG_ERROR;
			}
			return result;
		}
	}
}
