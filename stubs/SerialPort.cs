// Stand-in for System.IO.Ports.SerialPort (only the members the programs call). On Windows the
// real class lists the machine's COM ports; under Mono it lists /dev/tty*, so here it lists and
// opens the COMn ports of the stand-in PLT board (stubs/plt_board.cs).
using System.IO;

namespace System.IO.Ports
{
    public class SerialPort : IDisposable
    {
        string port_name;
        bool is_open;

        public SerialPort(string portName)
        {
            port_name = portName;
        }

        public static string[] GetPortNames()
        {
            return PltBoard.ports;
        }

        public bool IsOpen
        {
            get { return is_open; }
        }

        public void Open()
        {
            if (!PltBoard.port_exists(port_name))
                throw new IOException("The port '" + port_name + "' does not exist.");
            if (!PltBoard.open_port(port_name))
                throw new UnauthorizedAccessException("Access to the port '" + port_name + "' is denied.");
            is_open = true;
        }

        public void Close()
        {
            if (is_open)
                PltBoard.close_port(port_name);
            is_open = false;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
