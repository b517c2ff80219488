/*
 * Wraps a native debug session handle, opened from a configuration struct when the object is
 * constructed and closed through Dispose. If closing fails, a warning box is shown and the process
 * exits with code 1, so a failed close never returns to the caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace MelvaBex
{
	public partial class DBG : IDisposable
	{
		public unsafe DBG(__cfg_params* cfg_params_t)
		{
			// The session is opened immediately, so each instance holds the handle from dbg_open
			// until it is disposed.
			this.gu_fw_dbg_init(cfg_params_t);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Only the explicit Dispose path closes the session; a call with false leaves the
			// handle open.
			if (disposing)
			{
				this.gu_fw_dbg_dll_close();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Opens the debug session through the DBG DLL, with debug on or off as the parameters say.
		/// </summary>
		public unsafe void gu_fw_dbg_init(__cfg_params* cfg_params_t)
		{
			// Any nonzero dbg_en counts as enabled, while the raw value is still passed unchanged
			// to dbg_open.
			this.dbg_en = cfg_params_t->dbg_en != 0;
			this.GU_fw_dbg_session = new IntPtr(Module1.dbg_open(cfg_params_t->dbg_en, cfg_params_t->dbg_file));
		}

		public unsafe void gu_fw_dbg_dll_close()
		{
			// A nonzero result from dbg_close is treated as failure.
			if (Module1.dbg_close(this.GU_fw_dbg_session.ToPointer()) != 0)
			{
				MessageBox.Show("Could not close DBG DLL.\n" +
				"Error: " + "(dbg_close(ptr) == DBG_SUCCESS)" + "\n" +
				"File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\melvabex\\gu_fw_dbg_dll_operations.cpp" + "\n" +
				"Line: " + "80",
				"Production Line Tool - Golden Unit Firmware Upgrade", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				Module1.exit(1);
			}
		}

		private MelvaBexForm mf;
		private IntPtr GU_fw_dbg_session;
		private bool dbg_en;
	}
}
