using System;
using System.IO.Ports;
using System.Windows.Forms;
using MelvaBex;

/// <summary>
/// The wizard's own global functions; the vendor DLLs' functions are the other parts of Module1.
/// </summary>
public static unsafe partial class Module1
{
    /// <summary>Copies the string into the native char buffer, ending it with NUL.</summary>
    public static void string_to_char(string str_t, sbyte* char_t)
    {
        int i = 0;
        for (; i < str_t.Length; i++)
        {
            char_t[i] = (sbyte)str_t[i];
        }
        char_t[i] = 0;
    }

    public static string char_to_string(sbyte* char_t)
    {
        return new string(char_t);
    }

    public static void print_sys_error(string msg, _sys_ret_code ret_code)
    {
        MessageBox.Show(msg + "\nError: " + ret_code.ToString(),
                        "Production Line Tool - Golden Unit Firmware Upgrade",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    /// <summary>SUCCESS when port COMn exists and can be opened now, else FAIL.</summary>
    public static _sys_ret_code CheckCOMAvail(int com_port)
    {
        try
        {
            using (SerialPort port = new SerialPort("COM" + com_port.ToString()))
            {
                port.Open();
                port.Close();
            }
        }
        catch (Exception)
        {
            return _sys_ret_code.FAIL;
        }
        return _sys_ret_code.SUCCESS;
    }

    /// <summary>Fills the combobox with the COM port names as its data source.</summary>
    public static void com_ports_to_combobox(ref ComboBox cmbbx_t)
    {
        cmbbx_t.DataSource = SerialPort.GetPortNames();
    }

    public static void exit(int code)
    {
        Environment.Exit(code);
    }
}
