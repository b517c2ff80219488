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

        public __pltd_dut_results* pltd_dut_results_t
        {
            set
            {
                dut = value->dut;
                bd_addr = value->bd_addr;
                code = value->code;
                status = new string(value->status);
                pass = value->result != 0;
            }
        }
    }

    public class PLTD : IDisposable 
    {
        DBG dbg;
        BackgroundWorker worker; 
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

        public unsafe void plt_gui_pltd_callback(__pltd_dut_results *pltd_dut_results_t)
        {
            IDisposable disp;
            _pltd_res pr;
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
            pr = new _pltd_res();
            pr.pltd_dut_results_t = pltd_dut_results_t;
            if (worker != null)
            {
                if (worker.IsBusy)
                {
                    worker.ReportProgress(0, pr);
                }
            }
            disp = pr as IDisposable;  // take care of pr object created
            if (disp != null)
            {
                disp.Dispose();
            }
        }
    }
}
