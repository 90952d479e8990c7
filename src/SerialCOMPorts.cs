namespace CineFrameCatcher
{
    using System;
    using System.Diagnostics;
    using System.IO.Ports;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// The serial link to the motor controller. One port is selected from the ports the system
    /// lists and opened at 9600 baud, 8 data bits, no parity, one stop bit. A Trinamic StepRocker
    /// (TMCM) is driven with TMCL binary commands through SendTMCMCommand, an Arduino board with
    /// its text move command through WriteCommandReadResponse.
    /// </summary>
    public class SerialCOMPorts
    {
        #region ** fields

        private const int BAUD_RATE = 9600;

        // The Arduino answers only after its move is done, so it gets more time than a TMCL reply.
        private const int ARDUINO_TIMEOUT = 5000;

        private string[] portNames;
        private string selectedPortName = "";
        private SerialPort thePort = null;
        private int answerValue = 0;

        #endregion ** fields

        #region ** constructors

        /// <summary>
        /// Reads the port list once. USB and ACM ports (where an FTDI adapter or an Arduino
        /// appears) come before the built-in ones, so the first entry is the likeliest controller.
        /// </summary>
        public SerialCOMPorts()
        {
            portNames = SerialPort.GetPortNames()
                .Distinct()
                .OrderBy(name => name.Contains("USB") || name.Contains("ACM") ? 0 : 1)
                .ThenBy(name => name)
                .ToArray();
        }

        #endregion ** constructors

        #region ** methods

        public string[] AvailablePortNames
        {
            get { return portNames; }
        }

        /// <summary>
        /// Selects by the index in AvailablePortNames. An index outside the list selects no port.
        /// </summary>
        public void SetSelectedPort(int index)
        {
            if (index >= 0 && index < portNames.Length)
            {
                SetSelectedPortbyName(portNames[index]);
            }
            else
            {
                SetSelectedPortbyName("");
            }
        }

        /// <summary>
        /// A port opened under another name is closed, so the next OpenPort opens the new one.
        /// </summary>
        public void SetSelectedPortbyName(string portName)
        {
            portName = portName.Trim();
            if (portName != selectedPortName)
            {
                ClosePort();
            }
            selectedPortName = portName;
        }

        public string GetSelectedPortName()
        {
            return selectedPortName;
        }

        /// <summary>
        /// True when the port is listed and can be opened. An already open link to it counts;
        /// otherwise the port is opened for the test and closed again.
        /// </summary>
        public bool GetConnection(string portName)
        {
            portName = portName.Trim();
            if (!portNames.Contains(portName))
            {
                return false;
            }
            if (GetOpenState() && thePort.PortName == portName)
            {
                return true;
            }
            try
            {
                SerialPort aPort = CreatePort(portName);
                aPort.Open();
                aPort.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the selected port. A failure is logged and leaves the port closed.
        /// </summary>
        public bool OpenPort()
        {
            if (GetOpenState())
            {
                return true;
            }
            try
            {
                thePort = CreatePort(selectedPortName);
                thePort.Open();
                return true;
            }
            catch (Exception ex)
            {
                thePort = null;
                if (CineFrameCatcher.loggingEnabled) LogFile.WriteLogRecord("COM port " + selectedPortName + " not opened: " + ex.Message);
                return false;
            }
        }

        public bool GetOpenState()
        {
            return thePort != null && thePort.IsOpen;
        }

        /// <summary>
        /// Sends one TMCL command and reads the 9-byte reply within timeout milliseconds. True
        /// only for a reply with a correct checksum and status 100; its value is then kept for
        /// GetAnswerValue. On failure, answer names the reason (the exception type, a checksum
        /// error or the status), otherwise it is empty.
        /// </summary>
        public bool SendTMCMCommand(int module, int command, int type, int motor, int value, int timeout, out string answer)
        {
            byte[] frame = new byte[9];
            byte[] reply = new byte[9];

            answer = "";
            if (!GetOpenState())
            {
                answer = "port not open";
                return false;
            }
            frame[0] = (byte)module;
            frame[1] = (byte)command;
            frame[2] = (byte)type;
            frame[3] = (byte)motor;
            frame[4] = (byte)(value >> 24);
            frame[5] = (byte)(value >> 16);
            frame[6] = (byte)(value >> 8);
            frame[7] = (byte)value;
            frame[8] = Checksum(frame);

            try
            {
                // Bytes left over from an earlier reply that came too late are thrown away.
                thePort.DiscardInBuffer();
                thePort.Write(frame, 0, 9);

                Stopwatch watch = Stopwatch.StartNew();
                int count = 0;
                while (count < 9)
                {
                    int rest = timeout - (int)watch.ElapsedMilliseconds;
                    if (rest <= 0)
                    {
                        throw new TimeoutException();
                    }
                    thePort.ReadTimeout = rest;
                    count += thePort.Read(reply, count, 9 - count);
                }
            }
            catch (Exception ex)
            {
                answer = ex.GetType().ToString();
                return false;
            }

            if (Checksum(reply) != reply[8])
            {
                answer = "checksum error";
                return false;
            }
            if (reply[2] != 100)
            {
                answer = "status " + reply[2].ToString();
                return false;
            }
            answerValue = (reply[4] << 24) | (reply[5] << 16) | (reply[6] << 8) | reply[7];
            return true;
        }

        /// <summary>
        /// The value of the last good TMCL reply: for MVP the new target position, for GAP the
        /// parameter asked for.
        /// </summary>
        public int GetAnswerValue()
        {
            return answerValue;
        }

        /// <summary>
        /// Writes the Arduino move command as one line and waits for the board's answer line.
        /// True when a non-empty line comes back; an empty command, a closed port or no answer
        /// gives false.
        /// </summary>
        public bool WriteCommandReadResponse(string command)
        {
            if (command == null || command.Trim().Length < 1)
            {
                return false;
            }
            try
            {
                thePort.DiscardInBuffer();
                thePort.WriteLine(command.Trim());
                thePort.ReadTimeout = ARDUINO_TIMEOUT;
                string response = thePort.ReadLine();
                return response.Trim().Length > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static SerialPort CreatePort(string portName)
        {
            SerialPort aPort = new SerialPort(portName, BAUD_RATE, Parity.None, 8, StopBits.One);
            aPort.Handshake = Handshake.None;
            aPort.Encoding = Encoding.ASCII;
            aPort.NewLine = "\n";
            aPort.WriteTimeout = ARDUINO_TIMEOUT;
            return aPort;
        }

        private static byte Checksum(byte[] frame)
        {
            int sum = 0;
            for (int i = 0; i < 8; i++)
            {
                sum += frame[i];
            }
            return (byte)sum;
        }

        private void ClosePort()
        {
            if (GetOpenState())
            {
                thePort.Close();
            }
            thePort = null;
        }

        #endregion ** methods
    }
}
