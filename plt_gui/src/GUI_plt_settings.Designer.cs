namespace plt_gui {
    partial class GUI_plt_settings {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(components != null)
                    components.Dispose();
                if(plt_gui_settings_icon != null)
                    plt_gui_settings_icon.Dispose();
                plt_gui_settings_icon = null;
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            this.HideResultsGroupbox = new System.Windows.Forms.GroupBox();
            this.HideGUCheckbox = new System.Windows.Forms.CheckBox();
            this.HideStatusCheckbox = new System.Windows.Forms.CheckBox();
            this.HideCodeCheckbox = new System.Windows.Forms.CheckBox();
            this.HideBdACheckbox = new System.Windows.Forms.CheckBox();
            this.RetestFailDUTGroupbox = new System.Windows.Forms.GroupBox();
            this.RetestFailDUTAskCheckbox = new System.Windows.Forms.CheckBox();
            this.RetestFailDUTCheckbox = new System.Windows.Forms.CheckBox();
            this.TestOptsGroupbox = new System.Windows.Forms.GroupBox();
            this.ProdTestsCheckbox = new System.Windows.Forms.CheckBox();
            this.MemProgCheckbox = new System.Windows.Forms.CheckBox();
            this.MultRunsGroupbox = new System.Windows.Forms.GroupBox();
            this.MultRunsSetButton = new System.Windows.Forms.Button();
            this.MultRunsCheckbox = new System.Windows.Forms.CheckBox();
            this.MultRunsTotalTextbox = new System.Windows.Forms.TextBox();
            this.MultRunsTotalLabel = new System.Windows.Forms.Label();
            this.HideInstrGroupbox = new System.Windows.Forms.GroupBox();
            this.HideAmmeterCheckbox = new System.Windows.Forms.CheckBox();
            this.HideTempCheckbox = new System.Windows.Forms.CheckBox();
            this.HideBLETestCheckbox = new System.Windows.Forms.CheckBox();
            this.SpacerPanel1 = new System.Windows.Forms.Panel();
            this.SpacerPanel2 = new System.Windows.Forms.Panel();
            this.SpacerPanel3 = new System.Windows.Forms.Panel();
            this.SpacerPanel4 = new System.Windows.Forms.Panel();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SpacerPanel5 = new System.Windows.Forms.Panel();
            this.VBATUartGroupbox = new System.Windows.Forms.GroupBox();
            this.VBATUartDutsButton = new System.Windows.Forms.Button();
            this.VBATUartInitCheckbox = new System.Windows.Forms.CheckBox();
            this.VBATUartDutsTextbox = new System.Windows.Forms.TextBox();
            this.VBATUartDutsLabel = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.UartCheckGroupbox = new System.Windows.Forms.GroupBox();
            this.UartCheckBaudRateLabel = new System.Windows.Forms.Label();
            this.UartCheckBaudRateCombobox = new System.Windows.Forms.ComboBox();
            this.SpacerPanel6 = new System.Windows.Forms.Panel();
            this.HideResultsGroupbox.SuspendLayout();
            this.RetestFailDUTGroupbox.SuspendLayout();
            this.TestOptsGroupbox.SuspendLayout();
            this.MultRunsGroupbox.SuspendLayout();
            this.HideInstrGroupbox.SuspendLayout();
            this.VBATUartGroupbox.SuspendLayout();
            this.UartCheckGroupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // HideResultsGroupbox
            // 
            this.HideResultsGroupbox.AutoSize = true;
            this.HideResultsGroupbox.Controls.Add(this.HideGUCheckbox);
            this.HideResultsGroupbox.Controls.Add(this.HideStatusCheckbox);
            this.HideResultsGroupbox.Controls.Add(this.HideCodeCheckbox);
            this.HideResultsGroupbox.Controls.Add(this.HideBdACheckbox);
            this.HideResultsGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.HideResultsGroupbox.Location = new System.Drawing.Point(10, 10);
            this.HideResultsGroupbox.Name = "HideResultsGroupbox";
            this.HideResultsGroupbox.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.HideResultsGroupbox.Size = new System.Drawing.Size(304, 53);
            this.HideResultsGroupbox.TabIndex = 1;
            this.HideResultsGroupbox.TabStop = false;
            this.HideResultsGroupbox.Text = "Hide results";
            // 
            // HideGUCheckbox
            // 
            this.HideGUCheckbox.AutoSize = true;
            this.HideGUCheckbox.Location = new System.Drawing.Point(230, 23);
            this.HideGUCheckbox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.HideGUCheckbox.Name = "HideGUCheckbox";
            this.HideGUCheckbox.Size = new System.Drawing.Size(42, 17);
            this.HideGUCheckbox.TabIndex = 4;
            this.HideGUCheckbox.Text = "GU";
            this.toolTip.SetToolTip(this.HideGUCheckbox, "Hide the entire \'GU\' section.");
            this.HideGUCheckbox.UseVisualStyleBackColor = true;
            this.HideGUCheckbox.CheckedChanged += new System.EventHandler(this.HideGU_CheckedChanged);
            // 
            // HideStatusCheckbox
            // 
            this.HideStatusCheckbox.AutoSize = true;
            this.HideStatusCheckbox.Location = new System.Drawing.Point(160, 23);
            this.HideStatusCheckbox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.HideStatusCheckbox.Name = "HideStatusCheckbox";
            this.HideStatusCheckbox.Size = new System.Drawing.Size(56, 17);
            this.HideStatusCheckbox.TabIndex = 3;
            this.HideStatusCheckbox.Text = "Status";
            this.toolTip.SetToolTip(this.HideStatusCheckbox, "Hide the \'Status\' column for both DUT and GU.");
            this.HideStatusCheckbox.UseVisualStyleBackColor = true;
            this.HideStatusCheckbox.CheckedChanged += new System.EventHandler(this.HideStatus_CheckedChanged);
            // 
            // HideCodeCheckbox
            // 
            this.HideCodeCheckbox.AutoSize = true;
            this.HideCodeCheckbox.Location = new System.Drawing.Point(100, 23);
            this.HideCodeCheckbox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.HideCodeCheckbox.Name = "HideCodeCheckbox";
            this.HideCodeCheckbox.Size = new System.Drawing.Size(51, 17);
            this.HideCodeCheckbox.TabIndex = 2;
            this.HideCodeCheckbox.Text = "Code";
            this.toolTip.SetToolTip(this.HideCodeCheckbox, "Hide the \'Code\' column for both DUT and GU.");
            this.HideCodeCheckbox.UseVisualStyleBackColor = true;
            this.HideCodeCheckbox.CheckedChanged += new System.EventHandler(this.HideCode_CheckedChanged);
            // 
            // HideBdACheckbox
            // 
            this.HideBdACheckbox.AutoSize = true;
            this.HideBdACheckbox.Location = new System.Drawing.Point(15, 23);
            this.HideBdACheckbox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.HideBdACheckbox.Name = "HideBdACheckbox";
            this.HideBdACheckbox.Size = new System.Drawing.Size(81, 17);
            this.HideBdACheckbox.TabIndex = 1;
            this.HideBdACheckbox.Text = "BD address";
            this.toolTip.SetToolTip(this.HideBdACheckbox, "Hide the \'BD address\' column for both DUT and GU.");
            this.HideBdACheckbox.UseVisualStyleBackColor = true;
            this.HideBdACheckbox.CheckedChanged += new System.EventHandler(this.HideBDA_CheckedChanged);
            // 
            // RetestFailDUTGroupbox
            // 
            this.RetestFailDUTGroupbox.AutoSize = true;
            this.RetestFailDUTGroupbox.Controls.Add(this.RetestFailDUTAskCheckbox);
            this.RetestFailDUTGroupbox.Controls.Add(this.RetestFailDUTCheckbox);
            this.RetestFailDUTGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.RetestFailDUTGroupbox.Location = new System.Drawing.Point(10, 130);
            this.RetestFailDUTGroupbox.Name = "RetestFailDUTGroupbox";
            this.RetestFailDUTGroupbox.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.RetestFailDUTGroupbox.Size = new System.Drawing.Size(304, 53);
            this.RetestFailDUTGroupbox.TabIndex = 3;
            this.RetestFailDUTGroupbox.TabStop = false;
            this.RetestFailDUTGroupbox.Text = "Retest failed DUTs";
            // 
            // RetestFailDUTAskCheckbox
            // 
            this.RetestFailDUTAskCheckbox.AutoSize = true;
            this.RetestFailDUTAskCheckbox.Location = new System.Drawing.Point(100, 23);
            this.RetestFailDUTAskCheckbox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.RetestFailDUTAskCheckbox.Name = "RetestFailDUTAskCheckbox";
            this.RetestFailDUTAskCheckbox.Size = new System.Drawing.Size(79, 17);
            this.RetestFailDUTAskCheckbox.TabIndex = 2;
            this.RetestFailDUTAskCheckbox.Text = "Ask to retry";
            this.toolTip.SetToolTip(this.RetestFailDUTAskCheckbox, "Prompt user to Re-test.");
            this.RetestFailDUTAskCheckbox.UseVisualStyleBackColor = true;
            // 
            // RetestFailDUTCheckbox
            // 
            this.RetestFailDUTCheckbox.AutoSize = true;
            this.RetestFailDUTCheckbox.Location = new System.Drawing.Point(15, 23);
            this.RetestFailDUTCheckbox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.RetestFailDUTCheckbox.Name = "RetestFailDUTCheckbox";
            this.RetestFailDUTCheckbox.Size = new System.Drawing.Size(59, 17);
            this.RetestFailDUTCheckbox.TabIndex = 1;
            this.RetestFailDUTCheckbox.Text = "Enable";
            this.toolTip.SetToolTip(this.RetestFailDUTCheckbox, "Enable the Re-testing of any DUT that failed.");
            this.RetestFailDUTCheckbox.UseVisualStyleBackColor = true;
            this.RetestFailDUTCheckbox.CheckedChanged += new System.EventHandler(this.RetestFailDUTCheckbox_CheckedChanged);
            // 
            // TestOptsGroupbox
            // 
            this.TestOptsGroupbox.AutoSize = true;
            this.TestOptsGroupbox.Controls.Add(this.ProdTestsCheckbox);
            this.TestOptsGroupbox.Controls.Add(this.MemProgCheckbox);
            this.TestOptsGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.TestOptsGroupbox.Location = new System.Drawing.Point(10, 277);
            this.TestOptsGroupbox.Name = "TestOptsGroupbox";
            this.TestOptsGroupbox.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.TestOptsGroupbox.Size = new System.Drawing.Size(304, 53);
            this.TestOptsGroupbox.TabIndex = 5;
            this.TestOptsGroupbox.TabStop = false;
            this.TestOptsGroupbox.Text = "Test options";
            // 
            // ProdTestsCheckbox
            // 
            this.ProdTestsCheckbox.AutoSize = true;
            this.ProdTestsCheckbox.Checked = true;
            this.ProdTestsCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ProdTestsCheckbox.Location = new System.Drawing.Point(15, 23);
            this.ProdTestsCheckbox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.ProdTestsCheckbox.Name = "ProdTestsCheckbox";
            this.ProdTestsCheckbox.Size = new System.Drawing.Size(102, 17);
            this.ProdTestsCheckbox.TabIndex = 1;
            this.ProdTestsCheckbox.Text = "Production tests";
            this.toolTip.SetToolTip(this.ProdTestsCheckbox, "Enable/Disable production tests.\r\nSelection will be saved to the XML parameter fi" +
        "le.");
            this.ProdTestsCheckbox.UseVisualStyleBackColor = true;
            // 
            // MemProgCheckbox
            // 
            this.MemProgCheckbox.AutoSize = true;
            this.MemProgCheckbox.Checked = true;
            this.MemProgCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MemProgCheckbox.Location = new System.Drawing.Point(140, 23);
            this.MemProgCheckbox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.MemProgCheckbox.Name = "MemProgCheckbox";
            this.MemProgCheckbox.Size = new System.Drawing.Size(126, 17);
            this.MemProgCheckbox.TabIndex = 2;
            this.MemProgCheckbox.Text = "Memory programming";
            this.toolTip.SetToolTip(this.MemProgCheckbox, "Enable/Disable memory programming tests.\r\nSelection will be saved to the XML para" +
        "meter file.");
            this.MemProgCheckbox.UseVisualStyleBackColor = true;
            // 
            // MultRunsGroupbox
            // 
            this.MultRunsGroupbox.AutoSize = true;
            this.MultRunsGroupbox.Controls.Add(this.MultRunsSetButton);
            this.MultRunsGroupbox.Controls.Add(this.MultRunsCheckbox);
            this.MultRunsGroupbox.Controls.Add(this.MultRunsTotalTextbox);
            this.MultRunsGroupbox.Controls.Add(this.MultRunsTotalLabel);
            this.MultRunsGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.MultRunsGroupbox.Location = new System.Drawing.Point(10, 190);
            this.MultRunsGroupbox.Name = "MultRunsGroupbox";
            this.MultRunsGroupbox.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.MultRunsGroupbox.Size = new System.Drawing.Size(304, 80);
            this.MultRunsGroupbox.TabIndex = 4;
            this.MultRunsGroupbox.TabStop = false;
            this.MultRunsGroupbox.Text = "Multiple runs";
            // 
            // MultRunsSetButton
            // 
            this.MultRunsSetButton.Enabled = false;
            this.MultRunsSetButton.Location = new System.Drawing.Point(174, 44);
            this.MultRunsSetButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.MultRunsSetButton.Name = "MultRunsSetButton";
            this.MultRunsSetButton.Size = new System.Drawing.Size(47, 23);
            this.MultRunsSetButton.TabIndex = 3;
            this.MultRunsSetButton.Text = "Set";
            this.MultRunsSetButton.UseVisualStyleBackColor = true;
            this.MultRunsSetButton.Click += new System.EventHandler(this.MultRunsSet_Click);
            // 
            // MultRunsCheckbox
            // 
            this.MultRunsCheckbox.AutoSize = true;
            this.MultRunsCheckbox.Location = new System.Drawing.Point(15, 23);
            this.MultRunsCheckbox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.MultRunsCheckbox.Name = "MultRunsCheckbox";
            this.MultRunsCheckbox.Size = new System.Drawing.Size(59, 17);
            this.MultRunsCheckbox.TabIndex = 1;
            this.MultRunsCheckbox.Text = "Enable";
            this.toolTip.SetToolTip(this.MultRunsCheckbox, "Enable continuous testing.");
            this.MultRunsCheckbox.UseVisualStyleBackColor = true;
            this.MultRunsCheckbox.CheckedChanged += new System.EventHandler(this.MultRuns_CheckedChanged);
            // 
            // MultRunsTotalTextbox
            // 
            this.MultRunsTotalTextbox.Enabled = false;
            this.MultRunsTotalTextbox.Location = new System.Drawing.Point(68, 46);
            this.MultRunsTotalTextbox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.MultRunsTotalTextbox.Name = "MultRunsTotalTextbox";
            this.MultRunsTotalTextbox.Size = new System.Drawing.Size(100, 20);
            this.MultRunsTotalTextbox.TabIndex = 2;
            this.toolTip.SetToolTip(this.MultRunsTotalTextbox, "Number of tests to run without stopping.");
            // 
            // MultRunsTotalLabel
            // 
            this.MultRunsTotalLabel.AutoSize = true;
            this.MultRunsTotalLabel.Enabled = false;
            this.MultRunsTotalLabel.Location = new System.Drawing.Point(30, 49);
            this.MultRunsTotalLabel.Name = "MultRunsTotalLabel";
            this.MultRunsTotalLabel.Size = new System.Drawing.Size(35, 13);
            this.MultRunsTotalLabel.TabIndex = 6;
            this.MultRunsTotalLabel.Text = "Times";
            // 
            // HideInstrGroupbox
            // 
            this.HideInstrGroupbox.AutoSize = true;
            this.HideInstrGroupbox.Controls.Add(this.HideAmmeterCheckbox);
            this.HideInstrGroupbox.Controls.Add(this.HideTempCheckbox);
            this.HideInstrGroupbox.Controls.Add(this.HideBLETestCheckbox);
            this.HideInstrGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.HideInstrGroupbox.Location = new System.Drawing.Point(10, 70);
            this.HideInstrGroupbox.Name = "HideInstrGroupbox";
            this.HideInstrGroupbox.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.HideInstrGroupbox.Size = new System.Drawing.Size(304, 53);
            this.HideInstrGroupbox.TabIndex = 2;
            this.HideInstrGroupbox.TabStop = false;
            this.HideInstrGroupbox.Text = "Hide instruments";
            // 
            // HideAmmeterCheckbox
            // 
            this.HideAmmeterCheckbox.AutoSize = true;
            this.HideAmmeterCheckbox.Location = new System.Drawing.Point(160, 23);
            this.HideAmmeterCheckbox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.HideAmmeterCheckbox.Name = "HideAmmeterCheckbox";
            this.HideAmmeterCheckbox.Size = new System.Drawing.Size(67, 17);
            this.HideAmmeterCheckbox.TabIndex = 3;
            this.HideAmmeterCheckbox.Text = "Ammeter";
            this.toolTip.SetToolTip(this.HideAmmeterCheckbox, "Hide the \'Ammeter\' instrument.");
            this.HideAmmeterCheckbox.UseVisualStyleBackColor = true;
            this.HideAmmeterCheckbox.CheckedChanged += new System.EventHandler(this.HideInstr_CheckedChanged);
            // 
            // HideTempCheckbox
            // 
            this.HideTempCheckbox.AutoSize = true;
            this.HideTempCheckbox.Location = new System.Drawing.Point(100, 23);
            this.HideTempCheckbox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.HideTempCheckbox.Name = "HideTempCheckbox";
            this.HideTempCheckbox.Size = new System.Drawing.Size(53, 17);
            this.HideTempCheckbox.TabIndex = 2;
            this.HideTempCheckbox.Text = "Temp";
            this.toolTip.SetToolTip(this.HideTempCheckbox, "Hide the \'Temp\' instrument.");
            this.HideTempCheckbox.UseVisualStyleBackColor = true;
            this.HideTempCheckbox.CheckedChanged += new System.EventHandler(this.HideInstr_CheckedChanged);
            // 
            // HideBLETestCheckbox
            // 
            this.HideBLETestCheckbox.AutoSize = true;
            this.HideBLETestCheckbox.Location = new System.Drawing.Point(15, 23);
            this.HideBLETestCheckbox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.HideBLETestCheckbox.Name = "HideBLETestCheckbox";
            this.HideBLETestCheckbox.Size = new System.Drawing.Size(79, 17);
            this.HideBLETestCheckbox.TabIndex = 1;
            this.HideBLETestCheckbox.Text = "BLE Tester";
            this.toolTip.SetToolTip(this.HideBLETestCheckbox, "Hide the \'BLE Tester\' instrument.");
            this.HideBLETestCheckbox.UseVisualStyleBackColor = true;
            this.HideBLETestCheckbox.CheckedChanged += new System.EventHandler(this.HideInstr_CheckedChanged);
            // 
            // SpacerPanel1
            // 
            this.SpacerPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.SpacerPanel1.Location = new System.Drawing.Point(10, 63);
            this.SpacerPanel1.Name = "SpacerPanel1";
            this.SpacerPanel1.Size = new System.Drawing.Size(304, 7);
            this.SpacerPanel1.TabIndex = 6;
            // 
            // SpacerPanel2
            // 
            this.SpacerPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.SpacerPanel2.Location = new System.Drawing.Point(10, 123);
            this.SpacerPanel2.Name = "SpacerPanel2";
            this.SpacerPanel2.Size = new System.Drawing.Size(304, 7);
            this.SpacerPanel2.TabIndex = 7;
            // 
            // SpacerPanel3
            // 
            this.SpacerPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.SpacerPanel3.Location = new System.Drawing.Point(10, 183);
            this.SpacerPanel3.Name = "SpacerPanel3";
            this.SpacerPanel3.Size = new System.Drawing.Size(304, 7);
            this.SpacerPanel3.TabIndex = 8;
            // 
            // SpacerPanel4
            // 
            this.SpacerPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.SpacerPanel4.Location = new System.Drawing.Point(10, 270);
            this.SpacerPanel4.Name = "SpacerPanel4";
            this.SpacerPanel4.Size = new System.Drawing.Size(304, 7);
            this.SpacerPanel4.TabIndex = 9;
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(254, 462);
            this.CloseButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(60, 23);
            this.CloseButton.TabIndex = 7;
            this.CloseButton.Text = "Close";
            this.toolTip.SetToolTip(this.CloseButton, "Save settings and exit to main screen.");
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // SpacerPanel5
            // 
            this.SpacerPanel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.SpacerPanel5.Location = new System.Drawing.Point(10, 330);
            this.SpacerPanel5.Name = "SpacerPanel5";
            this.SpacerPanel5.Size = new System.Drawing.Size(304, 7);
            this.SpacerPanel5.TabIndex = 10;
            // 
            // VBATUartGroupbox
            // 
            this.VBATUartGroupbox.AutoSize = true;
            this.VBATUartGroupbox.Controls.Add(this.VBATUartDutsButton);
            this.VBATUartGroupbox.Controls.Add(this.VBATUartInitCheckbox);
            this.VBATUartGroupbox.Controls.Add(this.VBATUartDutsTextbox);
            this.VBATUartGroupbox.Controls.Add(this.VBATUartDutsLabel);
            this.VBATUartGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.VBATUartGroupbox.Location = new System.Drawing.Point(10, 337);
            this.VBATUartGroupbox.Name = "VBATUartGroupbox";
            this.VBATUartGroupbox.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.VBATUartGroupbox.Size = new System.Drawing.Size(304, 56);
            this.VBATUartGroupbox.TabIndex = 11;
            this.VBATUartGroupbox.TabStop = false;
            this.VBATUartGroupbox.Text = "VBAT/UART";
            // 
            // VBATUartDutsButton
            // 
            this.VBATUartDutsButton.Location = new System.Drawing.Point(174, 19);
            this.VBATUartDutsButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.VBATUartDutsButton.Name = "VBATUartDutsButton";
            this.VBATUartDutsButton.Size = new System.Drawing.Size(47, 23);
            this.VBATUartDutsButton.TabIndex = 3;
            this.VBATUartDutsButton.Text = "Set";
            this.VBATUartDutsButton.UseVisualStyleBackColor = true;
            this.VBATUartDutsButton.Click += new System.EventHandler(this.VBATUartDutsButton_Click);
            // 
            // VBATUartInitCheckbox
            // 
            this.VBATUartInitCheckbox.AutoSize = true;
            this.VBATUartInitCheckbox.Location = new System.Drawing.Point(15, 23);
            this.VBATUartInitCheckbox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.VBATUartInitCheckbox.Name = "VBATUartInitCheckbox";
            this.VBATUartInitCheckbox.Size = new System.Drawing.Size(40, 17);
            this.VBATUartInitCheckbox.TabIndex = 1;
            this.VBATUartInitCheckbox.Text = "Init";
            this.toolTip.SetToolTip(this.VBATUartInitCheckbox, "This will initialize CPLD and reset VBAT and UART connection.");
            this.VBATUartInitCheckbox.UseVisualStyleBackColor = true;
            // 
            // VBATUartDutsTextbox
            // 
            this.VBATUartDutsTextbox.Location = new System.Drawing.Point(123, 21);
            this.VBATUartDutsTextbox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.VBATUartDutsTextbox.MaxLength = 4;
            this.VBATUartDutsTextbox.Name = "VBATUartDutsTextbox";
            this.VBATUartDutsTextbox.Size = new System.Drawing.Size(45, 20);
            this.VBATUartDutsTextbox.TabIndex = 2;
            this.toolTip.SetToolTip(this.VBATUartDutsTextbox, "Each bit of this 16 bit value denotes a device.\r\nE.g. Value 0xFF1F will open VBAT" +
        " and UART in all devices except 6, 7 and 8.");
            // 
            // VBATUartDutsLabel
            // 
            this.VBATUartDutsLabel.AutoSize = true;
            this.VBATUartDutsLabel.Location = new System.Drawing.Point(68, 24);
            this.VBATUartDutsLabel.Name = "VBATUartDutsLabel";
            this.VBATUartDutsLabel.Size = new System.Drawing.Size(55, 13);
            this.VBATUartDutsLabel.TabIndex = 6;
            this.VBATUartDutsLabel.Text = "DUTs   0x";
            // 
            // UartCheckGroupbox
            // 
            this.UartCheckGroupbox.AutoSize = true;
            this.UartCheckGroupbox.Controls.Add(this.UartCheckBaudRateLabel);
            this.UartCheckGroupbox.Controls.Add(this.UartCheckBaudRateCombobox);
            this.UartCheckGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.UartCheckGroupbox.Location = new System.Drawing.Point(10, 400);
            this.UartCheckGroupbox.Name = "UartCheckGroupbox";
            this.UartCheckGroupbox.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.UartCheckGroupbox.Size = new System.Drawing.Size(304, 56);
            this.UartCheckGroupbox.TabIndex = 13;
            this.UartCheckGroupbox.TabStop = false;
            this.UartCheckGroupbox.Text = "UART check";
            // 
            // UartCheckBaudRateLabel
            // 
            this.UartCheckBaudRateLabel.AutoSize = true;
            this.UartCheckBaudRateLabel.Location = new System.Drawing.Point(12, 22);
            this.UartCheckBaudRateLabel.Name = "UartCheckBaudRateLabel";
            this.UartCheckBaudRateLabel.Size = new System.Drawing.Size(53, 13);
            this.UartCheckBaudRateLabel.TabIndex = 1;
            this.UartCheckBaudRateLabel.Text = "Baud rate";
            // 
            // UartCheckBaudRateCombobox
            // 
            this.UartCheckBaudRateCombobox.FormattingEnabled = true;
            this.UartCheckBaudRateCombobox.Items.AddRange(new object[] {
            "9600",
            "19200",
            "57600",
            "115200",
            "1000000",
            "2000000"});
            this.UartCheckBaudRateCombobox.Location = new System.Drawing.Point(71, 19);
            this.UartCheckBaudRateCombobox.Name = "UartCheckBaudRateCombobox";
            this.UartCheckBaudRateCombobox.Size = new System.Drawing.Size(97, 21);
            this.UartCheckBaudRateCombobox.TabIndex = 0;
            // 
            // SpacerPanel6
            // 
            this.SpacerPanel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.SpacerPanel6.Location = new System.Drawing.Point(10, 393);
            this.SpacerPanel6.Name = "SpacerPanel6";
            this.SpacerPanel6.Size = new System.Drawing.Size(304, 7);
            this.SpacerPanel6.TabIndex = 12;
            // 
            // GUI_plt_settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(324, 492);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.UartCheckGroupbox);
            this.Controls.Add(this.SpacerPanel6);
            this.Controls.Add(this.VBATUartGroupbox);
            this.Controls.Add(this.SpacerPanel5);
            this.Controls.Add(this.TestOptsGroupbox);
            this.Controls.Add(this.SpacerPanel4);
            this.Controls.Add(this.MultRunsGroupbox);
            this.Controls.Add(this.SpacerPanel3);
            this.Controls.Add(this.RetestFailDUTGroupbox);
            this.Controls.Add(this.SpacerPanel2);
            this.Controls.Add(this.HideInstrGroupbox);
            this.Controls.Add(this.SpacerPanel1);
            this.Controls.Add(this.HideResultsGroupbox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "GUI_plt_settings";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Text = "GUI settings";
            this.HideResultsGroupbox.ResumeLayout(false);
            this.HideResultsGroupbox.PerformLayout();
            this.RetestFailDUTGroupbox.ResumeLayout(false);
            this.RetestFailDUTGroupbox.PerformLayout();
            this.TestOptsGroupbox.ResumeLayout(false);
            this.TestOptsGroupbox.PerformLayout();
            this.MultRunsGroupbox.ResumeLayout(false);
            this.MultRunsGroupbox.PerformLayout();
            this.HideInstrGroupbox.ResumeLayout(false);
            this.HideInstrGroupbox.PerformLayout();
            this.VBATUartGroupbox.ResumeLayout(false);
            this.VBATUartGroupbox.PerformLayout();
            this.UartCheckGroupbox.ResumeLayout(false);
            this.UartCheckGroupbox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dutGrid;
        private System.Windows.Forms.DataGridView guGrid;
        private System.Windows.Forms.DataGridView instrumentGrid;
        private System.Windows.Forms.GroupBox _MultRunsGroupbox;
        private System.Windows.Forms.Label MultRunsCurrDataLabel;
        private System.Windows.Forms.Label MultRunsTotalDataLabel;
        private _GUI_plt_mult_runs mult_runs_t;
        private _GUI_plt_vbat_uart VBATUartOpts_t;
        private System.Drawing.Icon plt_gui_settings_icon = null;
        private DBG dbg;

        private System.Windows.Forms.GroupBox UartCheckGroupbox;
        private System.Windows.Forms.Panel SpacerPanel6;
        private System.Windows.Forms.Label UartCheckBaudRateLabel;
        private System.Windows.Forms.ComboBox UartCheckBaudRateCombobox;
        private System.Windows.Forms.Panel SpacerPanel5;
        private System.Windows.Forms.GroupBox VBATUartGroupbox;
        private System.Windows.Forms.Button VBATUartDutsButton;
        private System.Windows.Forms.CheckBox VBATUartInitCheckbox;
        private System.Windows.Forms.TextBox VBATUartDutsTextbox;
        private System.Windows.Forms.Label VBATUartDutsLabel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.CheckBox RetestFailDUTAskCheckbox;
        private System.Windows.Forms.Panel SpacerPanel1;
        private System.Windows.Forms.Panel SpacerPanel2;
        private System.Windows.Forms.Panel SpacerPanel3;
        private System.Windows.Forms.Panel SpacerPanel4;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.GroupBox HideInstrGroupbox;
        private System.Windows.Forms.CheckBox HideAmmeterCheckbox;
        private System.Windows.Forms.CheckBox HideTempCheckbox;
        private System.Windows.Forms.CheckBox HideBLETestCheckbox;
        private System.Windows.Forms.TextBox MultRunsTotalTextbox;
        private System.Windows.Forms.Label MultRunsTotalLabel;
        private System.Windows.Forms.Button MultRunsSetButton;
        private System.Windows.Forms.GroupBox MultRunsGroupbox;
        private System.Windows.Forms.CheckBox MultRunsCheckbox;
        private System.Windows.Forms.GroupBox TestOptsGroupbox;
        private System.Windows.Forms.CheckBox ProdTestsCheckbox;
        private System.Windows.Forms.CheckBox MemProgCheckbox;
        private System.Windows.Forms.GroupBox RetestFailDUTGroupbox;
        private System.Windows.Forms.CheckBox RetestFailDUTCheckbox;
        private System.Windows.Forms.GroupBox HideResultsGroupbox;
        private System.Windows.Forms.CheckBox HideStatusCheckbox;
        private System.Windows.Forms.CheckBox HideCodeCheckbox;
        private System.Windows.Forms.CheckBox HideBdACheckbox;
        private System.Windows.Forms.CheckBox HideGUCheckbox;
        public System.Windows.Forms.DataGridView _DUTGrid {
            set { dutGrid = value; }
        }
        public System.Windows.Forms.DataGridView _GUGrid {
            set { guGrid = value; }
        }
        public System.Windows.Forms.DataGridView _InstrGrid {
            set { instrumentGrid = value; }
        }
        public bool HideBdA {
            get { return HideBdACheckbox.Checked; }
            set { HideBdACheckbox.Checked = value; }
        }
        public bool HideCode {
            get { return HideCodeCheckbox.Checked; }
            set { HideCodeCheckbox.Checked = value; }
        }
        public bool HideStatus {
            get { return HideStatusCheckbox.Checked; }
            set { HideStatusCheckbox.Checked = value; }
        }
        public bool HideGU {
            get { return HideGUCheckbox.Checked; }
            set { HideGUCheckbox.Checked = value; }
        }
        public bool TestOpts {
            get { return TestOptsGroupbox.Enabled; }
            set { TestOptsGroupbox.Enabled = value; }
        }
        public bool MemProg {
            get { return MemProgCheckbox.Checked; }
            set { MemProgCheckbox.Checked = value; }
        }
        public bool ProdTests {
            get { return ProdTestsCheckbox.Checked; }
            set { ProdTestsCheckbox.Checked = value; }
        }
        public _GUI_plt_mult_runs MultRunOpts {
            set {
                if(value != null) {
                    mult_runs_t = value;
                    MultRunsCheckbox.Checked = value.enable;
                    MultRunsTotalTextbox.Text = (mult_runs_t.enable ? mult_runs_t.total_runs.ToString() : "0");
                }
            }
        }
        public _GUI_plt_vbat_uart VBATUartOpts {
            set {
                if(value == null) {
                    VBATUartGroupbox.Enabled = false;
                } else {
                    VBATUartOpts_t = value;
                    VBATUartInitCheckbox.Checked = value.init;
                    VBATUartDutsTextbox.Text = VBATUartOpts_t.duts.ToString("X4");
                }
            }
        }
        public System.Windows.Forms.GroupBox __MultRunsGroupbox {
            set { _MultRunsGroupbox = value; }
        }
        public System.Windows.Forms.Label _MultRunsCurrDataLabel {
            set { MultRunsCurrDataLabel = value; }
        }
        public System.Windows.Forms.Label _MultRunsTotalDataLabel {
            set { MultRunsTotalDataLabel = value; }
        }
        public bool RetestFailDUT {
            get { return RetestFailDUTCheckbox.Checked; }
            set { RetestFailDUTCheckbox.Checked = value; }
        }
        public bool RetestFailDUTAsk {
            get { return RetestFailDUTAskCheckbox.Checked; }
        }
        public bool RetestFailDUTEn {
            get { return RetestFailDUTGroupbox.Enabled; }
            set { RetestFailDUTGroupbox.Enabled = value; }
        }
        public int _UartCheckBaudRateCombobox {
            set { UartCheckBaudRateCombobox.SelectedIndex = value; }
            get { return UartCheckBaudRateCombobox.SelectedIndex; }
        }
    }
}
