/*
 * Defines the shared base for the GUI's states: each concrete state implements the abstract
 * handlers that the main form's events are routed to, so the form's behaviour depends on which
 * state object is current. The constructor keeps the main form, debug object and state name, then
 * builds one PLTD object (given the background worker) and one CFG object for that state. Dispose
 * releases both, so each state owns the two objects it created.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using System.IO;
using plt_common_crypto;

namespace plt_gui
{
    public abstract class PltGuiStates : IDisposable
    {
        protected plt_gui_MainForm m;
        protected GUI_plt_config c;
        protected DBG dbg;
        protected string _name;
        /// <summary>
        /// Static, so one value is shared by every state object instead of being held per state.
        /// </summary>
        public static UInt16 active_duts;

        /// <summary>
        /// Public so callers can reach the state's PLTD and CFG objects, but this state still owns
        /// them and disposes them in Dispose.
        /// </summary>
        public PLTD p;
        public CFG cf;
       

        #region Handlers

        /// <summary>
        /// Every handler is abstract, so each concrete state must say how it reacts to each form
        /// event, even where the reaction is to do nothing.
        /// </summary>
        public abstract void OnLoadXMLClick(object sender);
        public abstract void OnViewXMLClick();
        public abstract void OnAppExitClick();
        public abstract void OnAppClosing(FormClosingEventArgs e);
        public abstract void OnOpenSettings();
        public abstract void OnQuickOptsChange(object sender);
        public abstract void OnRunCfgGUI();
        public abstract void OnTestStartBtnPress(KeyPressEventArgs e);
        public abstract void OnTestStartBtnClick(MouseEventArgs e);
        public abstract void OnWorkerStart(DoWorkEventArgs e);
        public abstract void OnWorkerFinished(RunWorkerCompletedEventArgs e);
        public abstract void OnGridSelChange();
        public abstract void OnDutGridCellBeginEdit();
        public abstract void OnDutGridCellEndEdit(DataGridViewCellEventArgs e);
        public abstract void OnDutLogOpenClick(object sender, DataGridViewCellEventArgs e);
        public abstract void OnOpenCSVClick(object sender);
        public abstract void OnMainFormKeyPress(KeyEventArgs e);
        public abstract void OnDutGridRowValidating(DataGridViewCellCancelEventArgs e);
        public abstract void OnDUTGrid_EditingControlShowing(DataGridViewEditingControlShowingEventArgs e);
        #endregion

        #region Properties
        public string name
        {
            get { return _name; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves m, dbg, p and cf null; Dispose tolerates this through its null checks.
        /// </summary>
        public PltGuiStates()
        {}

        /// <summary>
        /// p is built before cf; if either step fails the operator sees a warning box and the
        /// program is ended through Module1.exit with code 1 rather than continuing with half a
        /// state.
        /// </summary>
        public PltGuiStates(plt_gui_MainForm main_form, DBG dbg, BackgroundWorker worker, string name)
        {
            m = main_form;
            this.dbg = dbg;
            this._name = name;
            p = new PLTD(dbg, worker);

            if (p == null)
            {
                MessageBox.Show(
                    "Cannot create new object for PLT DLL.\n" +
                    "Error" + "\n" +
                    "File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\plt_gui\\plt_gui_state_machine.h" + "\n" +
                    "Line: " + "89",
                    "CalveZa Production Line Tool", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Module1.exit(1);
            }
            cf = new CFG(dbg);
            if (cf == null)
            {
                MessageBox.Show(
                    "Cannot create new object for CFD DLL.\n" +
                    "Error" + "\n" +
                    "File: " + "c:\\work\\plt\\plt_i\\cobalt\\code\\prod_tool_ref\\prod_tools\\rel_v_5.0\\source\\production_line_tool\\ui\\plt_gui\\plt_gui_state_machine.h" + "\n" +
                    "Line: " + "95",
                    "CalveZa Production Line Tool", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Module1.exit(1);
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only the disposing == true path releases p and cf; a call with false frees nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (p != null) p.Dispose();
                if (cf != null) cf.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Nothing is left for a finalizer once both objects have been disposed.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
