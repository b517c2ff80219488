/*
 * xUnit tests of the configuration window and its crypto helpers. The form property builds the
 * window lazily on the test's thread, and xUnit disposes it after each test, so every test gets a
 * freshly built window. Controls are found by name and private methods are called through the
 * TestUtil reflection helpers. The Save button's Enabled state is read as the window's changed
 * flag. The crypto tests decrypt Encode_pass output with a TripleDES decryptor built from the same
 * key text, and check that text_to_binary is deterministic and returns the requested length.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using cfg_gui;
using plt_common_crypto;
using Xunit;
using static TestUtil;

public class CfgGuiTests : IDisposable
{
    /// <summary>
    /// Stays null until form is first read, so Dispose only disposes a window that was actually
    /// created.
    /// </summary>
    cfg_gui_MainForm started;

    /// <summary>Started on the test's own thread, on first use.</summary>
    cfg_gui_MainForm form
    {
        get
        {
            if (started == null)
            {
                started = new cfg_gui_MainForm();
                // Show raises the form's Load event, so anything set up there is in place before a
                // test reads a control.
                started.Show();
            }
            return started;
        }
    }

    public void Dispose()
    {
        if (started != null) started.Dispose();
    }

    /// <summary>
    /// Read as "something has changed": a freshly opened window has it disabled.
    /// </summary>
    Button Save { get { return Find<Button>(form, "SaveButton"); } }

    [Fact]
    public void Window_opens_with_the_board_ports_and_nothing_changed()
    {
        Assert.Equal("CalveZa Production Line Tool - Configuration", form.Text);
        Assert.Equal(PltBoard.ports, Find<ComboBox>(form, "GuComSetCombobox").Items.Cast<string>());
        Assert.False(Save.Enabled);
        Assert.False(Find<GroupBox>(form, "TempMeasGroupbox").Enabled);
    }

    [Fact]
    public void Temperature_measurement_toggles_its_group_and_marks_changed()
    {
        CheckBox en = Find<CheckBox>(form, "TempMeasEnCheckbox");
        en.Checked = true;
        Assert.True(Find<GroupBox>(form, "TempMeasGroupbox").Enabled);
        Assert.True(Save.Enabled);
        en.Checked = false;
        Assert.False(Find<GroupBox>(form, "TempMeasGroupbox").Enabled);
    }

    [Fact]
    public void Unticking_both_debug_outputs_ticks_stdio_again_without_a_change()
    {
        // Clearing stdio while file output is also off is reverted by the window. Stdio comes back
        // ticked and Save stays disabled, so the revert does not count as a change; once file
        // output is on, stdio can be cleared.
        CheckBox stdio = Find<CheckBox>(form, "DebugOutStdioCheckbox");
        stdio.Checked = false;
        Assert.True(stdio.Checked);
        Assert.False(Save.Enabled);

        Find<CheckBox>(form, "DebugOutFileCheckbox").Checked = true;
        Assert.True(Save.Enabled);
        stdio.Checked = false;
        Assert.False(stdio.Checked);
    }

    [Fact]
    public void Disable_password_greys_the_new_password_fields()
    {
        CheckBox disable = Find<CheckBox>(form, "DisablePasswordCheckbox");
        disable.Checked = true;
        Assert.False(Find<TextBox>(form, "NewPasswordTextbox").Enabled);
        Assert.False(Find<TextBox>(form, "RetypeNewPasswordTextbox").Enabled);
        Assert.False(Find<Label>(form, "NewPasswordLabel").Enabled);
        disable.Checked = false;
        Assert.True(Find<TextBox>(form, "RetypeNewPasswordTextbox").Enabled);
    }

    [Fact]
    public void Choosing_the_GU_port_resets_the_Auto_colour_and_marks_changed()
    {
        Button auto = Find<Button>(form, "GuComAutoFindButton");
        auto.ForeColor = Color.Red;
        // Setting SelectedIndex raises the selection change, which must restore the Auto button's
        // default text colour. Index 1 needs PltBoard.ports to have at least two entries.
        Find<ComboBox>(form, "GuComSetCombobox").SelectedIndex = 1;
        Assert.Equal(SystemColors.ControlText, auto.ForeColor);
        Assert.True(Save.Enabled);
    }

    [Fact]
    public void Encode_pass_gives_the_TripleDES_text_in_Base64()
    {
        string en = string.Empty;
        using (var des = new Simple_3Des("line key"))
            Assert.Equal(Simple_3Des.Simple_3Des_status.S3DES_SUCCESS, des.Encode_pass("secret", ref en));

        // Builds the decryptor from the key and IV that text_to_binary derives at 24 and 8 bytes.
        // The plain bytes must decode as UTF-16 (Encoding.Unicode) back to the password, so
        // Encode_pass is expected to encrypt that encoding.
        using (var tdes = TripleDES.Create())
        using (var dec = tdes.CreateDecryptor(Module1.text_to_binary("line key", 24), Module1.text_to_binary("", 8)))
        {
            byte[] cipher = Convert.FromBase64String(en);
            byte[] plain = dec.TransformFinalBlock(cipher, 0, cipher.Length);
            Assert.Equal("secret", System.Text.Encoding.Unicode.GetString(plain));
        }
    }

    [Fact]
    public void Encode_pass_errors_on_a_null_argument_with_an_empty_string()
    {
        using (var des = new Simple_3Des("line key"))
        {
            string en = "old";
            // A null password and a null output reference each give S3DES_ERROR. In both cases the
            // output is set to string.Empty, overwriting the earlier "old".
            Assert.Equal(Simple_3Des.Simple_3Des_status.S3DES_ERROR, des.Encode_pass(null, ref en));
            Assert.Equal(string.Empty, en);
            en = null;
            Assert.Equal(Simple_3Des.Simple_3Des_status.S3DES_ERROR, des.Encode_pass("secret", ref en));
            Assert.Equal(string.Empty, en);
        }
    }

    [Fact]
    public void The_same_key_text_gives_the_same_key_and_another_text_another()
    {
        Assert.Equal(Module1.text_to_binary("line key", 24), Module1.text_to_binary("line key", 24));
        Assert.NotEqual(Module1.text_to_binary("line key", 24), Module1.text_to_binary("other key", 24));
        // The length argument sets how many bytes are returned.
        Assert.Equal(8, Module1.text_to_binary("", 8).Length);
    }

    [Fact]
    public void Drop_down_is_widened_to_the_longest_item()
    {
        var box = new ComboBox { Width = 40, DropDownWidth = 40 };
        form.Controls.Add(box);
        box.Items.Add("a rather long configuration item name");
        int before = box.DropDownWidth;
        // The private method must widen DropDownWidth past the 40-pixel start to fit the longest
        // item text, and give Width the same value.
        Call(form, "cfg_gui_ComboBoxUpdateDropDownWidth", box);
        Assert.True(box.DropDownWidth > before);
        Assert.Equal(box.DropDownWidth, box.Width);
    }

    [Fact]
    public void Config_script_entries_start_fresh_and_empty()
    {
        // The struct comes back through a ref or out parameter. Reflection writes it into the args
        // array, which is why the array is kept and read after the call.
        var args = new object[] { null };
        Call(form, "init_config_script_sdk_struct", args);
        var sdk = (_cfgScriptSdkObjects)args[0];
        // A freshly initialised struct holds exactly one data box slot, which is null, and no
        // group box.
        Assert.Single(sdk.dataBoxArr);
        Assert.Null(sdk.dataBoxArr[0]);
        Assert.Null(sdk.grpBox);

        // Starting from idx 5 shows the reset happened: after init, idx must be 0.
        var reg = new object[] { new _cfgScriptRegObjects { idx = 5 } };
        Call(form, "init_config_script_reg_struct", reg);
        Assert.Equal(0, ((_cfgScriptRegObjects)reg[0]).idx);
    }
}
