/*
 * Handlers for the configuration form's controls, plus helpers that size a combo box's drop-down
 * and reset script-entry holders. Most change handlers end by calling cfg_gui_button_change, so
 * every edit runs the same follow-up path. The stdio and File debug checkboxes share one handler,
 * which keeps at least one of them checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace cfg_gui
{
	public partial class cfg_gui_MainForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Sets both the list and the control to the widest item's measured text width plus 20,
        /// capped at the screen working area. The control's width changes by the same amount as the
        /// list's. For example, with DropDownWidth 100 and a widest item of 130.4, the new width is
        /// 150.4, rounded to 150. The list then grows by 50 and the control goes from 100 to 150.
        /// With no items the width becomes 20, so the control can shrink.
        /// </summary>
        internal void cfg_gui_ComboBoxUpdateDropDownWidth(ref ComboBox cmbbx_t)
            {
                int maxWidth = cmbbx_t.DropDownWidth;
                int initWidth = maxWidth;
                using (System.Drawing.Graphics g = cmbbx_t.CreateGraphics())
                {
                    float maxItemWidth = 0; // a candidate for widest item

                    foreach (object item in cmbbx_t.Items)
                    {
                        SizeF requiredSize = g.MeasureString(item.ToString(), cmbbx_t.Font);

                        // keep the largest of these values (for now)
                        maxItemWidth = Math.Max(maxItemWidth, requiredSize.Width);
                    }
                    maxItemWidth += 20; // we should not forget about the scroll bar
                    // decimal.Round uses banker's rounding, so 150.5 becomes 150.
                    maxWidth = (int)decimal.Round((decimal)maxItemWidth, 0);

                    if (Screen.GetWorkingArea(cmbbx_t).Width < maxWidth)
                    {
                            maxWidth = Screen.GetWorkingArea(cmbbx_t).Width;
                    }
                }
                if (maxWidth != initWidth)
                {
                    Size squashAt = cmbbx_t.Size;
                    
                    cmbbx_t.DropDownWidth = maxWidth; // extend the list width to the longest item
                    squashAt.Width += (maxWidth - initWidth);
                    cmbbx_t.Size = squashAt; // extend the control width to the drop-down list
                }
            }

        /// <summary>
        /// Replaces whatever the caller passed with a new object, so the caller's old reference is
        /// dropped.
        /// </summary>
        internal void init_config_script_reg_struct(ref _cfgScriptRegObjects entry)
        {
            entry = new _cfgScriptRegObjects();
            entry.idx = 0;
            entry.enableBox = null;
            entry.regBox = null;
            entry.dataBox = null;
            entry.addButton = null;
            entry.remButton = null;
            entry.panel = null;
        }

        internal void init_config_script_sdk_struct(ref _cfgScriptSdkObjects entry)
        {
            entry = new _cfgScriptSdkObjects();
            entry.idx = 0;
            entry.grpBox = null;
            entry.mainPanel = null;
            entry.entriesPanel = null;
            entry.enableBox = null;
            // Starts with a one-slot array holding null rather than a null array.
            entry.dataBoxArr = new TextBox[1];
            entry.dataBoxArr[0] = null;
            entry.setIdLabel = null;
            entry.setIdTextbox = null;
            entry.groupIdLabel = null;
            entry.groupIdTextbox = null;
            entry.lenLabel = null;
            entry.lenTextbox = null;
            entry.remButton = null;
        }

        internal void GuComPortSetCombobox_SelectedValueChanged(object sender, EventArgs e)
        {
            // Picking a port by hand resets the Auto button's text to the default colour.
            GuComAutoFindButton.ForeColor = System.Drawing.SystemColors.ControlText;
            cfg_gui_button_change(null, null);
        }

        internal void TempMeasEnCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            TempMeasGroupbox.Enabled = TempMeasEnCheckbox.Checked;        
            
            cfg_gui_button_change(null, null);
        }
        
        internal void DebugOutStdioCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // This handler serves both debug checkboxes. If both end up unchecked, stdio is
            // checked again. The handler is detached first so that setting Checked does not
            // re-enter this method. That path skips cfg_gui_button_change.
            if (!DebugOutStdioCheckbox.Checked && !DebugOutFileCheckbox.Checked)
            {
                DebugOutStdioCheckbox.CheckedChanged -= new System.EventHandler(this.DebugOutStdioCheckbox_CheckedChanged);
                DebugOutStdioCheckbox.Checked = true;
                DebugOutStdioCheckbox.CheckedChanged += new System.EventHandler(this.DebugOutStdioCheckbox_CheckedChanged);
            }
            else
            {
                cfg_gui_button_change(null, null);
            }
        }

        internal void disable_password_checkbox_CheckedChanged(object sender, EventArgs e)
        {
            NewPasswordLabel.Enabled =              !DisablePasswordCheckbox.Checked;
            NewPasswordTextbox.Enabled =            !DisablePasswordCheckbox.Checked;
            RetypeNewPasswordLabel.Enabled =        !DisablePasswordCheckbox.Checked;
            RetypeNewPasswordTextbox.Enabled =      !DisablePasswordCheckbox.Checked;
        }


	}

}
