using System.Drawing;
using System.Windows.Forms;

namespace cfg_gui
{
    public partial class cfg_gui_MainForm
    {
        /// <summary>
        /// Lays out and wires the controls that the form's handlers use.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainPanel = new Panel();
            this.GuComSetGroupbox = new GroupBox();
            this.GuComSetCombobox = new ComboBox();
            this.GuComAutoFindButton = new Button();
            this.TempMeasEnCheckbox = new CheckBox();
            this.TempMeasGroupbox = new GroupBox();
            this.DebugSettingsSecPanel = new Panel();
            this.DebugOutputLabel = new Label();
            this.DebugOutStdioCheckbox = new CheckBox();
            this.DebugOutFileCheckbox = new CheckBox();
            this.ChangePasswordSecPanel = new Panel();
            this.DisablePasswordCheckbox = new CheckBox();
            this.NewPasswordLabel = new Label();
            this.NewPasswordTextbox = new TextBox();
            this.RetypeNewPasswordLabel = new Label();
            this.RetypeNewPasswordTextbox = new TextBox();
            this.LowerMainPanel = new Panel();
            this.SaveButton = new Button();
            this.MainPanel.SuspendLayout();
            this.GuComSetGroupbox.SuspendLayout();
            this.DebugSettingsSecPanel.SuspendLayout();
            this.ChangePasswordSecPanel.SuspendLayout();
            this.LowerMainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainPanel
            // 
            this.MainPanel.Controls.Add(this.GuComSetGroupbox);
            this.MainPanel.Controls.Add(this.TempMeasEnCheckbox);
            this.MainPanel.Controls.Add(this.TempMeasGroupbox);
            this.MainPanel.Controls.Add(this.DebugSettingsSecPanel);
            this.MainPanel.Controls.Add(this.ChangePasswordSecPanel);
            this.MainPanel.Dock = DockStyle.Fill;
            this.MainPanel.Name = "MainPanel";
            // 
            // GuComSetGroupbox
            // 
            this.GuComSetGroupbox.Controls.Add(this.GuComSetCombobox);
            this.GuComSetGroupbox.Controls.Add(this.GuComAutoFindButton);
            this.GuComSetGroupbox.Location = new Point(10, 10);
            this.GuComSetGroupbox.Name = "GuComSetGroupbox";
            this.GuComSetGroupbox.Size = new Size(400, 55);
            this.GuComSetGroupbox.Text = "GU COM port";
            // 
            // GuComSetCombobox
            // 
            this.GuComSetCombobox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.GuComSetCombobox.Location = new Point(10, 20);
            this.GuComSetCombobox.Name = "GuComSetCombobox";
            this.GuComSetCombobox.Size = new Size(100, 21);
            this.GuComSetCombobox.SelectedValueChanged += new System.EventHandler(this.GuComPortSetCombobox_SelectedValueChanged);
            // 
            // GuComAutoFindButton
            // 
            this.GuComAutoFindButton.Location = new Point(300, 18);
            this.GuComAutoFindButton.Name = "GuComAutoFindButton";
            this.GuComAutoFindButton.Size = new Size(80, 25);
            this.GuComAutoFindButton.Text = "Auto";
            // 
            // TempMeasEnCheckbox
            // 
            this.TempMeasEnCheckbox.Location = new Point(10, 75);
            this.TempMeasEnCheckbox.Name = "TempMeasEnCheckbox";
            this.TempMeasEnCheckbox.Size = new Size(300, 20);
            this.TempMeasEnCheckbox.Text = "Enable temperature measurement";
            this.TempMeasEnCheckbox.CheckedChanged += new System.EventHandler(this.TempMeasEnCheckbox_CheckedChanged);
            // 
            // TempMeasGroupbox
            // 
            this.TempMeasGroupbox.Enabled = false;
            this.TempMeasGroupbox.Location = new Point(10, 100);
            this.TempMeasGroupbox.Name = "TempMeasGroupbox";
            this.TempMeasGroupbox.Size = new Size(400, 40);
            this.TempMeasGroupbox.Text = "Temperature measurement";
            // 
            // DebugSettingsSecPanel
            // 
            this.DebugSettingsSecPanel.Controls.Add(this.DebugOutputLabel);
            this.DebugSettingsSecPanel.Controls.Add(this.DebugOutStdioCheckbox);
            this.DebugSettingsSecPanel.Controls.Add(this.DebugOutFileCheckbox);
            this.DebugSettingsSecPanel.Location = new Point(10, 150);
            this.DebugSettingsSecPanel.Name = "DebugSettingsSecPanel";
            this.DebugSettingsSecPanel.Size = new Size(400, 30);
            // 
            // DebugOutputLabel
            // 
            this.DebugOutputLabel.Location = new Point(0, 5);
            this.DebugOutputLabel.Name = "DebugOutputLabel";
            this.DebugOutputLabel.Size = new Size(100, 20);
            this.DebugOutputLabel.Text = "Debug output";
            // 
            // DebugOutStdioCheckbox
            // 
            this.DebugOutStdioCheckbox.Checked = true;
            this.DebugOutStdioCheckbox.Location = new Point(110, 3);
            this.DebugOutStdioCheckbox.Name = "DebugOutStdioCheckbox";
            this.DebugOutStdioCheckbox.Size = new Size(80, 20);
            this.DebugOutStdioCheckbox.Text = "stdio";
            this.DebugOutStdioCheckbox.CheckedChanged += new System.EventHandler(this.DebugOutStdioCheckbox_CheckedChanged);
            // 
            // DebugOutFileCheckbox
            // 
            this.DebugOutFileCheckbox.Location = new Point(200, 3);
            this.DebugOutFileCheckbox.Name = "DebugOutFileCheckbox";
            this.DebugOutFileCheckbox.Size = new Size(80, 20);
            this.DebugOutFileCheckbox.Text = "File";
            this.DebugOutFileCheckbox.CheckedChanged += new System.EventHandler(this.DebugOutStdioCheckbox_CheckedChanged);
            // 
            // ChangePasswordSecPanel
            // 
            this.ChangePasswordSecPanel.Controls.Add(this.DisablePasswordCheckbox);
            this.ChangePasswordSecPanel.Controls.Add(this.NewPasswordLabel);
            this.ChangePasswordSecPanel.Controls.Add(this.NewPasswordTextbox);
            this.ChangePasswordSecPanel.Controls.Add(this.RetypeNewPasswordLabel);
            this.ChangePasswordSecPanel.Controls.Add(this.RetypeNewPasswordTextbox);
            this.ChangePasswordSecPanel.Location = new Point(10, 190);
            this.ChangePasswordSecPanel.Name = "ChangePasswordSecPanel";
            this.ChangePasswordSecPanel.Size = new Size(400, 85);
            // 
            // DisablePasswordCheckbox
            // 
            this.DisablePasswordCheckbox.Location = new Point(0, 0);
            this.DisablePasswordCheckbox.Name = "DisablePasswordCheckbox";
            this.DisablePasswordCheckbox.Size = new Size(200, 20);
            this.DisablePasswordCheckbox.Text = "Disable password";
            this.DisablePasswordCheckbox.CheckedChanged += new System.EventHandler(this.disable_password_checkbox_CheckedChanged);
            // 
            // NewPasswordLabel
            // 
            this.NewPasswordLabel.Location = new Point(0, 30);
            this.NewPasswordLabel.Name = "NewPasswordLabel";
            this.NewPasswordLabel.Size = new Size(130, 20);
            this.NewPasswordLabel.Text = "New password";
            // 
            // NewPasswordTextbox
            // 
            this.NewPasswordTextbox.Location = new Point(140, 28);
            this.NewPasswordTextbox.Name = "NewPasswordTextbox";
            this.NewPasswordTextbox.PasswordChar = '*';
            this.NewPasswordTextbox.Size = new Size(150, 20);
            // 
            // RetypeNewPasswordLabel
            // 
            this.RetypeNewPasswordLabel.Location = new Point(0, 58);
            this.RetypeNewPasswordLabel.Name = "RetypeNewPasswordLabel";
            this.RetypeNewPasswordLabel.Size = new Size(130, 20);
            this.RetypeNewPasswordLabel.Text = "Retype new password";
            // 
            // RetypeNewPasswordTextbox
            // 
            this.RetypeNewPasswordTextbox.Location = new Point(140, 56);
            this.RetypeNewPasswordTextbox.Name = "RetypeNewPasswordTextbox";
            this.RetypeNewPasswordTextbox.PasswordChar = '*';
            this.RetypeNewPasswordTextbox.Size = new Size(150, 20);
            // 
            // LowerMainPanel
            // 
            this.LowerMainPanel.Controls.Add(this.SaveButton);
            this.LowerMainPanel.Dock = DockStyle.Bottom;
            this.LowerMainPanel.Name = "LowerMainPanel";
            this.LowerMainPanel.Size = new Size(420, 45);
            // 
            // SaveButton
            // 
            this.SaveButton.Enabled = false;
            this.SaveButton.Location = new Point(320, 10);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new Size(90, 25);
            this.SaveButton.Text = "Save";
            // 
            // cfg_gui_MainForm
            // 
            this.ClientSize = new Size(420, 330);
            this.Controls.Add(this.MainPanel);
            this.Controls.Add(this.LowerMainPanel);
            this.Name = "cfg_gui_MainForm";
            this.Text = "CalveZa Production Line Tool - Configuration";
            this.MainPanel.ResumeLayout(false);
            this.GuComSetGroupbox.ResumeLayout(false);
            this.DebugSettingsSecPanel.ResumeLayout(false);
            this.ChangePasswordSecPanel.ResumeLayout(false);
            this.LowerMainPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
