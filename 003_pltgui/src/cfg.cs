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

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        public void plt_gui_cfg_close()
        {
            int error_code;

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
