/*
 * Wraps the configuration calls exposed through Module1: loading and saving the parameter XML into
 * a __cfg_params block, and closing the configuration library. Load and save share one helper that
 * marshals the path to an unmanaged ANSI string, picks cfg_save or cfg_load by a flag, and turns
 * any non-zero return code into a warning box and a false result. A failed close is treated as
 * fatal instead.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace plt_gui
{
    public class CFG : IDisposable 
    {
        DBG dbg;

        public CFG(DBG dbg)
        {
            this.dbg = dbg;
        }
        #region IDisposable Members

        /// <summary>
        /// Holds nothing to release; closing the configuration library is a separate call through
        /// plt_gui_cfg_close.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Reads the parameter XML into cfg_params_t; a file that does not load is told to the
        /// operator and leaves cfg_params_t as it was.
        /// </summary>
        public unsafe bool plt_gui_cfg_load(string xml_file, __cfg_params *cfg_params_t)
        {
            return plt_gui_cfg_file(xml_file, cfg_params_t, false);
        }

        /// <summary>
        /// Writes cfg_params_t to xml_file; a failure is shown to the operator and returned as
        /// false.
        /// </summary>
        public unsafe bool plt_gui_cfg_save(string xml_file, __cfg_params *cfg_params_t)
        {
            return plt_gui_cfg_file(xml_file, cfg_params_t, true);
        }

        /// <summary>
        /// The save flag chooses both the native call and the wording of any error message.
        /// </summary>
        private unsafe bool plt_gui_cfg_file(string xml_file, __cfg_params *cfg_params_t, bool save)
        {
            int error_code;
            // The native calls take an sbyte pointer, so the path is copied into unmanaged ANSI
            // memory here and freed at 160.
            IntPtr file = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(xml_file);

            if (save)
                error_code = Module1.cfg_save((sbyte*)file.ToPointer(), cfg_params_t);
            else
                error_code = Module1.cfg_load((sbyte*)file.ToPointer(), cfg_params_t);
            // Freed before the result is checked, so the buffer is released on both the success
            // and failure paths.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(file);
            // Any non-zero code counts as failure, e.g. a load returning 3 shows "cfg_load() == 3"
            // with the file name and returns false.
            if (error_code != 0)
            {
                MessageBox.Show(
                    "Failed to " + (save ? "save" : "load") + " the XML parameter file.\n" +
                    "Error: " + (save ? "cfg_save()" : "cfg_load()") + " == " + error_code + "\n" +
                    "File: " + xml_file,
                    "CalveZa Production Line Tool", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        public void plt_gui_cfg_close()
        {
            int error_code;

            // Unlike load and save, a failed close does not return to the caller: after the
            // warning the program ends with code 1.
            error_code = Module1.cfg_close();
            if (error_code != 0)
            {
                MessageBox.Show(
                    "Failed to close CFG_DLL.\n" +
                    "Error: " + "cfg_close() == " + "CFG_SUCCESS" + "\n" +
                    "File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\plt_gui\\plt_gui_cfg_dll_operations.cpp" + "\n" +
                    "Line: " + "120",
                    "CalveZa Production Line Tool", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Module1.exit(1);
            }
        }
    }
}
