using System;
using System.Runtime.InteropServices; //(dllimport)
using System.Diagnostics; //(debug)
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;

namespace cfg_gui
{
    public class _cfgScriptRegObjects
    {
        /// <summary>
        /// Registry script gui-control elements
        /// </summary>
		
		public int idx;
		public Panel panel;
		public CheckBox enableBox;
		public TextBox regBox;
		public TextBox dataBox;
		public Button addButton;
		public Button remButton;
    }

    public class _cfgScriptSdkObjects
    {
        /// <summary>
        /// SDK script gui-control elements
        /// </summary>
		
		public int idx;
		public GroupBox grpBox;
		public Panel mainPanel;
		public Panel entriesPanel;
		public Panel containerPanel;
		public CheckBox enableBox;
		public TextBox[] dataBoxArr;
		
		public Label setIdLabel;
		public TextBox setIdTextbox;
		
		public Label groupIdLabel;
		public TextBox groupIdTextbox;
		
		public Label lenLabel;
		public TextBox lenTextbox;
		
		public Button addButton;
		public Button remButton;
    }

    public class _cfg_gui_gpios
    {
        /// <summary>
        /// DA1470X GPIOs:  naming convention from Device Datasheet
        /// </summary>
        
        //Device Datasheet PORT0:  32 GPIOs
		public enum da1470x_port_0
		{
			P0_0 = 0, P0_1	=	1,	P0_2	=	2,	P0_3	=	3,	P0_4	=	4,	P0_5	=	5,	P0_6	=	6,	P0_7	=	7,
									P0_8	=	8,	P0_9	=	9,	P0_10	=	10,	P0_11	=	11,	P0_12	=	12,	P0_13	=	13,	P0_14	=	14,	P0_15	=	15,
									P0_16	=	16,	P0_17	=	17,	P0_18	=	18,	P0_19	=	19,	P0_20	=	20,	P0_21	=	21,	P0_22	=	22,	P0_23	=	23,
									P0_24	=	24,	P0_25	=	25,	P0_26	=	26,	P0_27	=	27,	P0_28	=	28,	P0_29	=	29,	P0_30	=	30,	P0_31	=	31
		}
		
        //Device Datasheet PORT1:  32 GPIOs
		public enum da1470x_port_1
		{
			P1_0	=	32,	P1_1	=	33,	P1_2	=	34,	P1_3	=	35,	P1_4	=	36,	P1_5	=	37,	P1_6	=	38,	P1_7	=	39,
								P1_8	=	40,	P1_9	=	41,	P1_10	=	42,	P1_11	=	43,	P1_12	=	44,	P1_13	=	45,	P1_14	=	46,	P1_15	=	47,
								P1_16	=	48,	P1_17	=	49,	P1_18	=	50,	P1_19	=	51,	P1_20	=	52,	P1_21	=	53,	P1_22	=	54,	P1_23	=	55,
								P1_24	=	56,	P1_25	=	57,	P1_26	=	58,	P1_27	=	59,	P1_28	=	60,	P1_29	=	61,	P1_30	=	62,	P1_31	=	63
		}
		
        //Device Datasheet PORT2:  16 GPIOs
        public enum da1470x_port_2
		{
			P2_0	=	64,	P2_1	=	65,	P2_2	=	66,	P2_3	=	67,	P2_4	=	68,	P2_5	=	69,	P2_6	=	70,	P2_7	=	71,
								P2_8	=	72,	P2_9	=	73,	P2_10	=	74,	P2_11	=	75,	P2_12	=	76,	P2_13	=	77,	P2_14	=	78,	P2_15	=	79
		}
		
        //Device Datasheet ports (GPIOs)
		public enum da1470x_ports
		{
		    PORT_0, PORT_1, PORT_2, ALL_PORTS
		}

        //Device Datasheet features (GPIOs)
        public enum extra
        {
			 NO_OPTS = 0
			,ADD_LED = 2
			,ADD_PULSE_IN_RX = 4
		}

    }

    public class _gpio_mapper
    {
        /// <summary>
        /// Maps software GPIO category to DA1470X GPIO type
        /// </summary>
    
        //DA1470X GPIO order: reference device hardware datasheet
		public static readonly Type[]  IC70x = 
		{
		    typeof(_cfg_gui_gpios.da1470x_port_0),
		    typeof(_cfg_gui_gpios.da1470x_port_1),
		    typeof(_cfg_gui_gpios.da1470x_port_2)
		};
		
    }
}
