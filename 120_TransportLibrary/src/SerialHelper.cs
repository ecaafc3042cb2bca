/*
 * Holds one serial port's settings as plain properties, plus enums that list the accepted baud
 * rates, data bit counts and flow control modes. Each enum member's value equals its numeric
 * setting, so a cast to int gives the number directly.
 */
using System.IO.Ports;
namespace TransportLibrary
{
    public class SerialHelper
    {
        #region Properties

        public int BaudRate { get; set; }

        public Parity ParityBit { get; set; }

        public int DataBit { get; set; }

        public StopBits StopBit { get; set; }

        public string PortName { get; set; }

        /// <summary>
        /// Holds the name of a FlowControlEnum member, such as "XonXoff", not a number.
        /// </summary>
        public string FlowControl { get; set; }

        public Handshake HandShake { get; set; }

        #endregion

        public enum BaudRateEnum
        {
            None = 0,
            B110 = 110,
            B300 = 300,
            B1200 = 1200,
            B2400 = 2400,
            B4800 = 4800,
            B9600 = 9600,
            B19200 = 19200,
            B38400 = 38400,
            B57600 = 57600,
            B115200 = 115200,
            B230400 = 230400,
            B460800 = 460800,
            B921600 = 921600,
        }

        public enum DataBitsEnum
        {
            None = 0,
            D5 = 5,
            D6 = 6,
            D7 = 7,
            D8 = 8,
        }

        public enum FlowControlEnum
        {
            None = 0,
            Hardware = 1,
            XonXoff = 2,
        }
    }
}
