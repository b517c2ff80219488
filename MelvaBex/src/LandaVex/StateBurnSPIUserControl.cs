/*
 * Lets the operator pick a firmware file, burns it to the Golden Unit's SPI flash, then boots the
 * unit and reads back its application and BLE versions. The browse handler stores the path in
 * cf.NewFwPath and enables the burn button only for a file that CheckFwFileType accepts. The burn
 * handler clears its flags, programs through U_DLL, reads versions through P_DLL only if
 * programming passed, compares them with the earlier checked versions and records the outcome in
 * cf.FwBurn. ShowStage updates the status strip between these blocking steps.
 */
using System;
using System.Windows.Forms;
using p_dll_ops;
using u_dll_ops;

namespace LandaVex
{
    public partial class StateBurnSPIUserControl
    {
        private void NewFwBrowseButton_Click(object sender, EventArgs e)
        {
            using OpenFileDialog file = new OpenFileDialog();
            file.Title = "Select the firmware file";
            file.DefaultExt = "txt";
            if (file.ShowDialog() != DialogResult.OK)
                return;

            // A rejected file also clears the stored path, so no earlier path stays behind a
            // disabled burn button.
            if (!StateNewSWVerUserControl.CheckFwFileType(file.FileName))
            {
                cf.NewFwPath = "";
                NewFwFilePathTextbox.Text = cf.NewFwPath;
                NewFwBurnButton.Enabled = false;
                return;
            }
            cf.NewFwPath = file.FileName;
            NewFwFilePathTextbox.Text = cf.NewFwPath;
            NewFwBurnButton.Enabled = true;
        }

        private void ShowStage(string text, int progress)
        {
            resx._StatusValStripLabel.Text = text;
            resx._StatusValStripProgressBar.Value = progress;
            resx._StatusValStripLabel.Visible = true;
            resx._StatusValStripProgressBar.Visible = true;
            // DoEvents lets the label and bar repaint before the next blocking DLL call holds the
            // UI thread.
            Application.DoEvents();
        }

        /// <summary>
        /// Erases and programs the GU's SPI flash with the chosen file (U DLL), then boots the GU
        /// and reads the versions of what it runs (P DLL).
        /// </summary>
        private unsafe void NewFwBurnButton_Click(object sender, EventArgs e)
        {
            MelvaBex._sys_ret_code ret_code;
            __udll_fw_versions udll_fw_versions = new __udll_fw_versions();
            __pdll_fw_versions pdll_fw_versions = new __pdll_fw_versions();

            if (!resx._AutoRst)
            {
                MessageBox.Show("Press the reset button of the Golden Unit, then press OK.",
                                "Production Line Tool - Golden Unit Firmware Upgrade",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // All four flags start false, so a failure at any step leaves every later flag false.
            mds_t._DisableMouseClicks();
            FwMemEr = false;
            FwBurnOK = false;
            FwLoadOK = false;
            FwVerMatch = false;
            cf.VerLoadNewAppFW = string.Empty;
            cf.VerLoadNewBleFW = string.Empty;
            updateGfx(true);

            ShowStage("Erasing and programming the SPI flash...", 20);
            using (U_DLL u_dll = new U_DLL(&udll_fw_versions))
            {
                u_dll.baudRate = 115200;
                // Passing true for to_spi runs the erase stage before the program stage.
                ret_code = u_dll._udll_load_fw(cf.NewFwPath, cf.GUCOM, true, resx._AutoRst);
            }
            FwBurnOK = (ret_code == MelvaBex._sys_ret_code.SYS_RET_OK);
            // UDLL_RET_PROG_ERROR is the program stage's error code, and that stage is only
            // checked after the erase stage passed, so the flash counts as erased even though
            // programming failed.
            FwMemEr = FwBurnOK || (U_DLL.curr_dut_res == __UDLL_RETURN_CODES.UDLL_RET_PROG_ERROR);

            if (FwBurnOK)
            {
                ShowStage("Booting the Golden Unit...", 70);
                using (P_DLL p_dll = new P_DLL(&pdll_fw_versions))
                {
                    // The versions land in pdll_fw_versions through the pointer given to the
                    // constructor.
                    ret_code = p_dll._pdll_read_fw_versions(cf.GUCOM);
                }
                FwLoadOK = (ret_code == MelvaBex._sys_ret_code.SYS_RET_OK);
                if (FwLoadOK)
                {
                    cf.VerLoadNewAppFW = mds_t._char_to_string(pdll_fw_versions.app_ver);
                    cf.VerLoadNewBleFW = mds_t._char_to_string(pdll_fw_versions.ble_ver);
                }
            }

            // the versions tested from RAM, where a test was run, must be the ones burnt
            FwVerMatch = FwLoadOK
                && (cf.VerCheckNewAppFW == string.Empty || cf.VerCheckNewAppFW == cf.VerLoadNewAppFW)
                && (cf.VerCheckNewBleFW == string.Empty || cf.VerCheckNewBleFW == cf.VerLoadNewBleFW);
            // FwBurn holds a config code, not a SYS_RET code, and the mismatch message below
            // prints it.
            cf.FwBurn = FwVerMatch ? MelvaBex._sys_ret_code.SYS_CONFIG_SUCCESS : MelvaBex._sys_ret_code.SYS_CONFIG_ERROR;

            ShowStage(FwVerMatch ? "Firmware burnt." : "Firmware burn failed.", 100);
            updateGfx(false);
            // Next is enabled whatever the result, so the outcome is left in cf.FwBurn and the
            // status text.
            resx._Next.Enabled = true;
            mds_t._EnableMouseClicks();

            // Only the first failed step is reported, after clicks are re-enabled; ret_code holds
            // the last DLL call's result.
            if (!FwBurnOK)
                mds_t._print_sys_error("Could not burn the firmware to the SPI flash of the Golden Unit.", ret_code);
            else if (!FwLoadOK)
                mds_t._print_sys_error("The Golden Unit did not boot the burnt firmware.", ret_code);
            else if (!FwVerMatch)
                mds_t._print_sys_error("The burnt firmware's versions differ from the tested ones.", cf.FwBurn);
        }
    }
}
