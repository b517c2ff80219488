/*
 * A settings dialog that changes how the main form's result grids look and edits test-run options.
 * After construction, the main form hands in its DUT, GU and instrument grids, its multiple-runs
 * widgets and its option objects through write-only properties. Each checkbox handler then applies
 * its change directly to those handed-in controls, skipping any that are still null. The Set
 * buttons validate the typed text and write it into the handed-in option objects, then redisplay
 * the stored value.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace plt_gui {
    public partial class GUI_plt_settings : Form {

        /// <summary>
        /// If any setup step throws, the partly built form is disposed and the exception is
        /// rethrown to the caller.
        /// </summary>
        public GUI_plt_settings(plt_gui_MainForm main_form) {
            dbg = main_form.dbg;
            try {
                InitializeComponent();
                // The path is built from the process's current working directory. A missing icon
                // file throws here and goes to the catch.
                plt_gui_settings_icon = new Icon(Directory.GetCurrentDirectory() + @"\icons\settings.ico");
                this.Icon = plt_gui_settings_icon;
                // These stay null until the owner assigns them. Every handler checks for null, so
                // toggling a box before then only changes the checkbox.
                dutGrid = null;
                guGrid = null;
                instrumentGrid = null;
                _MultRunsGroupbox = null;
                MultRunsCurrDataLabel = null;
                MultRunsTotalDataLabel = null;
                mult_runs_t = null;
                VBATUartOpts_t = null;
                // The ask option is usable only while retesting is enabled. This sets its initial
                // state because CheckedChanged has not fired yet.
                if(RetestFailDUTCheckbox.Checked) {
                    RetestFailDUTAskCheckbox.Enabled = true;
                } else {
                    RetestFailDUTAskCheckbox.Enabled = false;
                }
            } catch {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Column 1 of both result grids is taken to be the BD address column. DoEvents lets the
        /// grids repaint at once.
        /// </summary>
        private void HideBDA_CheckedChanged(object sender, EventArgs e) {
            if(dutGrid != null)
                dutGrid.Columns[1].Visible = !HideBdACheckbox.Checked;
            if(guGrid != null)
                guGrid.Columns[1].Visible = !HideBdACheckbox.Checked;
            Application.DoEvents();
        }

        private void HideCode_CheckedChanged(object sender, EventArgs e) {
            if(dutGrid != null)
                dutGrid.Columns[2].Visible = !HideCodeCheckbox.Checked;
            if(guGrid != null)
                guGrid.Columns[2].Visible = !HideCodeCheckbox.Checked;
            Application.DoEvents();
        }

        private void HideStatus_CheckedChanged(object sender, EventArgs e) {
            if(dutGrid != null)
                dutGrid.Columns[3].Visible = !HideStatusCheckbox.Checked;
            if(guGrid != null)
                guGrid.Columns[3].Visible = !HideStatusCheckbox.Checked;
            Application.DoEvents();
        }

        private void HideGU_CheckedChanged(object sender, EventArgs e) {
            if(guGrid != null)
                guGrid.Visible = !HideGUCheckbox.Checked;
            Application.DoEvents();
        }

        /// <summary>
        /// Does nothing until MultRunOpts is assigned. The setter's own Checked assignment can
        /// trigger this handler. Any number typed but not yet Set is replaced by the stored total.
        /// </summary>
        private void MultRuns_CheckedChanged(object sender, EventArgs e) {
            if(mult_runs_t != null) {
                MultRunsTotalLabel.Enabled = MultRunsCheckbox.Checked;
                MultRunsTotalTextbox.Enabled = MultRunsCheckbox.Checked;
                MultRunsSetButton.Enabled = MultRunsCheckbox.Checked;
                MultRunsTotalTextbox.Text = mult_runs_t.total_runs.ToString();
                mult_runs_t.enable = MultRunsCheckbox.Checked;
                if(_MultRunsGroupbox != null)
                    _MultRunsGroupbox.Visible = MultRunsCheckbox.Checked;
                if(MultRunsCurrDataLabel != null)
                    MultRunsCurrDataLabel.Text = mult_runs_t.curr_run.ToString();
                if(MultRunsTotalDataLabel != null)
                    MultRunsTotalDataLabel.Text = mult_runs_t.total_runs.ToString();
            }
        }

        /// <summary>
        /// All three checkboxes share this handler, so all three columns are reapplied on every
        /// change.
        /// </summary>
        private void HideInstr_CheckedChanged(object sender, EventArgs e) {
            if(instrumentGrid != null) {
                instrumentGrid.Columns[0].Visible = !HideBLETestCheckbox.Checked;
                instrumentGrid.Columns[1].Visible = !HideTempCheckbox.Checked;
                instrumentGrid.Columns[2].Visible = !HideAmmeterCheckbox.Checked;
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Text that does not parse, or any value of 0 or less (for example "abc" or "0"), leaves
        /// the total unchanged. The textbox then reverts to the stored value.
        /// </summary>
        private void MultRunsSet_Click(object sender, EventArgs e) {
            int total;
            if(mult_runs_t != null) {
                if(int.TryParse(MultRunsTotalTextbox.Text, out total) && total > 0)
                    mult_runs_t.total_runs = total;
                MultRunsTotalTextbox.Text = mult_runs_t.total_runs.ToString();
                if(MultRunsTotalDataLabel != null)
                    MultRunsTotalDataLabel.Text = mult_runs_t.total_runs.ToString();
            }
        }

        /// <summary>
        /// The text is parsed as bare hex with no 0x prefix, for example "FF1F" becomes 65311. If
        /// parsing fails, the old mask is kept, but init is still saved.
        /// </summary>
        private void VBATUartDutsButton_Click(object sender, EventArgs e) {
            UInt16 duts;
            if(VBATUartOpts_t != null) {
                if(UInt16.TryParse(VBATUartDutsTextbox.Text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out duts))
                    VBATUartOpts_t.duts = duts;
                VBATUartOpts_t.init = VBATUartInitCheckbox.Checked;
                VBATUartDutsTextbox.Text = VBATUartOpts_t.duts.ToString("X4");
            }
        }

        private void CloseButton_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void RetestFailDUTCheckbox_CheckedChanged(object sender, EventArgs e) {
            if(RetestFailDUTCheckbox.Checked) {
                RetestFailDUTAskCheckbox.Enabled = true;
            } else {
                RetestFailDUTAskCheckbox.Enabled = false;
            }
        }


    }
}
