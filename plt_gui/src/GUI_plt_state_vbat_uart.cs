/*
 * Runs the VBAT_UART step, the second of a run's possible steps, after the GU check. The worker
 * calls OnWorkerStart, which sends the general parameters to the PLT DLL and calls
 * Module1.pltd_vbat_uart_set only if that succeeds. When the worker finishes, the main window
 * moves to the next ticked step or ends the run. Meanwhile, the menus, START and settings do
 * nothing and closing the window is refused.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

#pragma warning disable 108
#pragma warning disable 414
#pragma warning disable 219
#pragma warning disable 162

namespace plt_gui
{
	public class GUI_plt_state_vbat_uart : PltGuiStates
	{
		public GUI_plt_state_vbat_uart(plt_gui_MainForm main_form) :base(main_form, main_form.dbg, main_form.worker, "VBAT_UART")
		{
			try{
				// c refers to the window's configuration object.
				c = main_form.conf;
				Init();
			}
			catch{
				// The state is disposed before the exception is passed on.
				this.Dispose(true);
				throw;
			}
		}
		
		void Init()
		{
		}
		

		public override void OnLoadXMLClick(object sender){}
		public override void OnViewXMLClick(){}
		public override void OnQuickOptsChange(object sender){}
		public override void OnOpenCSVClick(object sender){}
		public override void OnTestStartBtnPress(KeyPressEventArgs e){}
		public override void OnTestStartBtnClick(MouseEventArgs e){}
		public override void OnMainFormKeyPress(KeyEventArgs e){}
		public override void OnAppExitClick(){}
		/// <summary>
		/// Closing is refused while the worker runs this step.
		/// </summary>
		public override void OnAppClosing(FormClosingEventArgs e){ e.Cancel = true; }
		public override void OnOpenSettings(){}
		public override void OnRunCfgGUI(){}
		/// <summary>
		/// Runs on the worker's thread. Refused parameters skip the call, but the step still
		/// completes.
		/// </summary>
		public override void OnWorkerStart(System.ComponentModel.DoWorkEventArgs e){ if (p.plt_gui_pltd_set_general_params(c)) Module1.pltd_vbat_uart_set(); }
		/// <summary>
		/// Passing this lets plt_gui_run_step look up the finished step by name.
		/// </summary>
		public override void OnWorkerFinished(System.ComponentModel.RunWorkerCompletedEventArgs e){ m.plt_gui_run_step(this); }
		public override void OnGridSelChange(){ m.plt_gui_clear_grid_selection(); }
		public override void OnDutLogOpenClick(object sender, DataGridViewCellEventArgs e){ m.plt_gui_open_log(sender, e); }
		public override void OnDutGridCellBeginEdit(){}
		public override void OnDutGridCellEndEdit(DataGridViewCellEventArgs e){}
		public override void OnDutGridRowValidating(DataGridViewCellCancelEventArgs e){}
		public override void OnDUTGrid_EditingControlShowing(DataGridViewEditingControlShowingEventArgs e){}


        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool alsoManaged)
        {
            // The finally makes the base's disposal run in any case.
            if (alsoManaged){
                try{
                }
                finally{
                    base.Dispose(true);
                }
            }
            else{
                base.Dispose(false);
            }
        }

	}
}
