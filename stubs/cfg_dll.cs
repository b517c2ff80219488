// Stand-in for the vendor's configuration DLL (cfg_*), with its header types: it reads the
// production line tool's parameter XML into __cfg_params and writes them back into the file.
//   <plt_params>
//     <ic>DA14705</ic>
//     <active_duts>0x000F</active_duts>                      a bit a DUT, bit 0 for DUT 1
//     <bd_address start="80:EA:CA:00:00:00" next="..." end="..." />
//     <statistics pass="0" fail="0" runs="0" />
//     <tests production="1" memory_programming="1" retest_failed="0" />
//     <quick_options com_enum="0" gu_check="1" vbat_uart="0" uart_check="0" />
//     <gu com_port="4" />
//     <debug enable="0" file="plt_gui_debug.log" />
//   </plt_params>
using System;
using System.Globalization;
using System.Xml;

public unsafe struct __cfg_params
{
    public fixed sbyte ic_name[32];
    public ushort active_duts;
    public ulong bd_addr_start;
    public ulong bd_addr_next;
    public ulong bd_addr_end;
    public uint stats_pass;
    public uint stats_fail;
    public uint stats_runs;
    public byte prod_tests_en;
    public byte mem_prog_en;
    public byte retest_failed_en;
    public byte com_enum_en;
    public byte gu_check_en;
    public byte vbat_uart_en;
    public byte uart_check_en;
    public int gu_com_port;
    public byte dbg_en;
    public fixed sbyte dbg_file[260];
}

public static unsafe partial class Module1
{
    public const int CFG_SUCCESS = 0;
    public const int CFG_ERROR = 1;

    static XmlElement cfg_element(XmlDocument doc, string name)
    {
        XmlElement e = doc.DocumentElement[name];
        if (e == null)
            throw new FormatException("missing <" + name + ">");
        return e;
    }

    static ulong cfg_bd_addr(string text)
    {
        string hex = text.Replace(":", "");
        if (hex.Length != 12)
            throw new FormatException("bad BD address " + text);
        return ulong.Parse(hex, NumberStyles.HexNumber);
    }

    static string cfg_bd_addr_text(ulong bd_addr)
    {
        return System.Text.RegularExpressions.Regex.Replace(bd_addr.ToString("X12"), "(..)(?!$)", "$1:");
    }

    static byte cfg_flag(XmlElement e, string name)
    {
        return (byte)(e.GetAttribute(name) == "1" ? 1 : 0);
    }

    public static int cfg_load(sbyte* xml_file, __cfg_params* params_t)
    {
        try
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(new string(xml_file));
            if (doc.DocumentElement.Name != "plt_params")
                return CFG_ERROR;
            __cfg_params p = new __cfg_params();
            pltd_copy_string(cfg_element(doc, "ic").InnerText.Trim(), p.ic_name, 32);
            p.active_duts = Convert.ToUInt16(cfg_element(doc, "active_duts").InnerText.Trim(), 16);
            XmlElement bd = cfg_element(doc, "bd_address");
            p.bd_addr_start = cfg_bd_addr(bd.GetAttribute("start"));
            p.bd_addr_next = cfg_bd_addr(bd.GetAttribute("next"));
            p.bd_addr_end = cfg_bd_addr(bd.GetAttribute("end"));
            XmlElement stats = cfg_element(doc, "statistics");
            p.stats_pass = uint.Parse(stats.GetAttribute("pass"));
            p.stats_fail = uint.Parse(stats.GetAttribute("fail"));
            p.stats_runs = uint.Parse(stats.GetAttribute("runs"));
            XmlElement tests = cfg_element(doc, "tests");
            p.prod_tests_en = cfg_flag(tests, "production");
            p.mem_prog_en = cfg_flag(tests, "memory_programming");
            p.retest_failed_en = cfg_flag(tests, "retest_failed");
            XmlElement quick = cfg_element(doc, "quick_options");
            p.com_enum_en = cfg_flag(quick, "com_enum");
            p.gu_check_en = cfg_flag(quick, "gu_check");
            p.vbat_uart_en = cfg_flag(quick, "vbat_uart");
            p.uart_check_en = cfg_flag(quick, "uart_check");
            p.gu_com_port = int.Parse(cfg_element(doc, "gu").GetAttribute("com_port"));
            XmlElement dbg = cfg_element(doc, "debug");
            p.dbg_en = cfg_flag(dbg, "enable");
            pltd_copy_string(dbg.GetAttribute("file"), p.dbg_file, 260);
            *params_t = p;
            return CFG_SUCCESS;
        }
        catch (Exception)
        {
            return CFG_ERROR;
        }
    }

    /// <summary>Writes the parameters into the XML file, keeping whatever else it holds.</summary>
    public static int cfg_save(sbyte* xml_file, __cfg_params* params_t)
    {
        try
        {
            string file = new string(xml_file);
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.Load(file);
            cfg_element(doc, "ic").InnerText = new string(params_t->ic_name);
            cfg_element(doc, "active_duts").InnerText = "0x" + params_t->active_duts.ToString("X4");
            XmlElement bd = cfg_element(doc, "bd_address");
            bd.SetAttribute("start", cfg_bd_addr_text(params_t->bd_addr_start));
            bd.SetAttribute("next", cfg_bd_addr_text(params_t->bd_addr_next));
            bd.SetAttribute("end", cfg_bd_addr_text(params_t->bd_addr_end));
            XmlElement stats = cfg_element(doc, "statistics");
            stats.SetAttribute("pass", params_t->stats_pass.ToString());
            stats.SetAttribute("fail", params_t->stats_fail.ToString());
            stats.SetAttribute("runs", params_t->stats_runs.ToString());
            XmlElement tests = cfg_element(doc, "tests");
            tests.SetAttribute("production", params_t->prod_tests_en.ToString());
            tests.SetAttribute("memory_programming", params_t->mem_prog_en.ToString());
            tests.SetAttribute("retest_failed", params_t->retest_failed_en.ToString());
            XmlElement quick = cfg_element(doc, "quick_options");
            quick.SetAttribute("com_enum", params_t->com_enum_en.ToString());
            quick.SetAttribute("gu_check", params_t->gu_check_en.ToString());
            quick.SetAttribute("vbat_uart", params_t->vbat_uart_en.ToString());
            quick.SetAttribute("uart_check", params_t->uart_check_en.ToString());
            cfg_element(doc, "gu").SetAttribute("com_port", params_t->gu_com_port.ToString());
            XmlElement dbg = cfg_element(doc, "debug");
            dbg.SetAttribute("enable", params_t->dbg_en.ToString());
            dbg.SetAttribute("file", new string(params_t->dbg_file));
            doc.Save(file);
            return CFG_SUCCESS;
        }
        catch (Exception)
        {
            return CFG_ERROR;
        }
    }

    public static int cfg_close()
    {
        return CFG_SUCCESS;
    }
}
