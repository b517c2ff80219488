/*
 * Owns the debug session opened through the DBG DLL. The constructor opens it from the loaded
 * parameters, and Dispose closes it. A failed close is reported in a message box and ends the
 * process.
 */
using System;
using System.Windows.Forms;

namespace plt_gui
{
    public partial class DBG : IDisposable
    {

        /// <summary>
        /// Holds the handle that dbg_open returned; plt_gui_dbg_dll_close passes it back.
        /// </summary>
        IntPtr gui_plt_dbg_session;
        bool dbg_en = false;

        public unsafe DBG(__cfg_params *cfg_params_t)
        {
            plt_gui_dbg_init(cfg_params_t);
        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // finalise managed resources
                plt_gui_dbg_dll_close();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Opens the debug session through the DBG DLL, with debug on or off as the parameters say.
        /// </summary>
        public unsafe void plt_gui_dbg_init(__cfg_params *cfg_params_t)
        {
            // Any nonzero flag byte turns debug on.
            dbg_en = cfg_params_t->dbg_en != 0;
            gui_plt_dbg_session = new IntPtr(Module1.dbg_open(cfg_params_t->dbg_en, cfg_params_t->dbg_file));
        }

        public unsafe void plt_gui_dbg_dll_close()
        {
            int error_code;

            error_code = Module1.dbg_close(gui_plt_dbg_session.ToPointer());
            // Any nonzero code from dbg_close counts as failure.
            if (error_code != 0)
            {
                MessageBox.Show(
                    "Could not close DBG DLL.\n" +
                    "Error: " + "(dbg_close(ptr) == " + "DBG_SUCCESS)" + "\n" +
                    "File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\plt_gui\\plt_gui_dbg_dll_operations.cpp" + "\n" +
                    "Line: " + "83",
                    "CalveZa Production Line Tool", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Exits with code 1 once the warning is dismissed.
                Module1.exit(1);
            }
        }

    }
}
