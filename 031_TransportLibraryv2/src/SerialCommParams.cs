using System.IO.Ports;

namespace TransportLibrary.v2
{
    /// <summary>
    /// Settings of a serial connection. The numeric properties hold the enum values, for example
    /// 115200 for BaudRateEnum.BAUD_RATE_115200.
    /// </summary>
    public class SerialCommParams
    {
        public string COMPortName { get; set; }

        public int BaudRate { get; set; }

        public int DataBit { get; set; }

        public Parity ParityBit { get; set; }

        public StopBits StopBit { get; set; }

        public string FlowControl { get; set; }

        public Handshake HandShake { get; set; }

        /// <summary>
        /// Values equal the baud rate in bits per second.
        /// </summary>
        public enum BaudRateEnum
        {
            BAUD_RATE_110 = 110,
            BAUD_RATE_300 = 300,
            BAUD_RATE_1200 = 1200,
            BAUD_RATE_2400 = 2400,
            BAUD_RATE_4800 = 4800,
            BAUD_RATE_9600 = 9600,
            BAUD_RATE_19200 = 19200,
            BAUD_RATE_38400 = 38400,
            BAUD_RATE_57600 = 57600,
            BAUD_RATE_115200 = 115200,
            BAUD_RATE_230400 = 230400,
            BAUD_RATE_460800 = 460800,
            BAUD_RATE_921600 = 921600,
        }

        /// <summary>
        /// Values equal the number of data bits per character.
        /// </summary>
        public enum DataBitsEnum
        {
            DATA_BITS_5 = 5,
            DATA_BITS_6 = 6,
            DATA_BITS_7 = 7,
            DATA_BITS_8 = 8,
        }

        public enum FlowControlEnum
        {
            FLOW_CONTROL_NONE = 0,
            FLOW_CONTROL_HARDWARE = 1,
            FLOW_CONTROL_XONXOFF = 2,
        }
    }
}
