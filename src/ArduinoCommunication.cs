/*
 * Runs a console test against an Arduino over Firmata: ArduinoComm finds a serial connection,
 * opens a session on it and hands the session to PerformBasicTest, which prints the firmware and
 * protocol versions and switches an output pin on, then off after a key press.
 */
using System;
using Solid.Arduino.Firmata;
using Solid.Arduino;

namespace CineFrameCatcher
{
    public class ArduinoCommunication
    {
        private const int LedPin = 10;

        /// <summary>
        /// If no connection is found the session step is skipped, but the final key wait still
        /// runs; the using block disposes the session after the test.
        /// </summary>
        public void ArduinoComm()
        {
            Program.actModule = "ArduinoComm";
            ISerialConnection connection = GetConnection();
            if (connection != null)
            {
                using (var session = new ArduinoSession(connection))
                {
                    PerformBasicTest(session);
                }
            }
            Console.ReadKey(true);
        }
        public ISerialConnection GetConnection()
        {
            return EnhancedSerialConnection.Find();
        }
        public void PerformBasicTest(IFirmataProtocol session)
        {
            //Read the firmware that is running on the arduino
            Firmware firmware = session.GetFirmware();
            Console.WriteLine(string.Format("Firmware: {0} version {1}.{2}", firmware.Name, firmware.MajorVersion, firmware.MinorVersion));
            //And the firmata protocol version
            ProtocolVersion protocol = session.GetProtocolVersion();
            Console.WriteLine(string.Format("Firmata protocol version {0}.{1}", protocol.Major, protocol.Minor));
            //Set the pin-mode of pin 10 to output
            //The pinmode enum is available in Solid.Arduino.Firmata
            session.SetDigitalPinMode(LedPin, PinMode.DigitalOutput);
            session.SetDigitalPin(LedPin, true);
            Console.WriteLine("Command sent: Light on (pin 10)");
            Console.WriteLine("Press a key");
            // Blocks until a key is pressed, so the pin stays high until then.
            Console.ReadKey(true);
            //Turn the light off
            session.SetDigitalPin(LedPin, false);
            Console.WriteLine("Command sent: Light off");
        }
    }
}
