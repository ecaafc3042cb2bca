// The OTIS driver's settings, read from
// the host program's appSettings (060's OTISElevatorDriverService.exe.config ships them). A missing key
// takes the default below; addresses default to this machine. The general elevator settings
// (RetryTimeOutMilliseconds, NumberOfRetries, UsePerformanceCounters, OldTransactionsInSeconds,
// ESHeartbeatIntervalinMiliseconds) are read by 087's AppConfigReader, which 116 takes.
using System;
using System.Configuration;
using BRAVEBEX.Enterprise.Elevator.Common;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities
{
    public class OtisAppconfigReader : AppConfigReader
    {
        /// <summary>Local (SS) address the driver binds and sends from.</summary>
        public string SsIpAddress { get; set; }
        /// <summary>Multicast group of the DES heartbeats.</summary>
        public string MulticastIpAddress { get; set; }
        public int ttlval { get; set; }
        public int IcdVersion { get; set; }

        /// <summary>Group port the driver's ICD 2/3 multicast heartbeats go to, and the ICD 1 one.</summary>
        public int DesMulticastPortNumber { get; set; }
        public int DesMulticastPortNumberV1 { get; set; }
        /// <summary>Group port the DES multicast heartbeats are received on (ICD 2/3, ICD 1).</summary>
        public int SsReceiveMulticastPortNumber4MDes { get; set; }
        public int SsReceiveMulticastPortNumber4MDesv1 { get; set; }
        /// <summary>Port the DES unicast heartbeats are received on, and the DES port the driver's unicast heartbeats go to.</summary>
        public int SSReceiveUnicastHeartbeatPortNumber4mDES { get; set; }
        public int DESUnicastHeartbeatPortNumber { get; set; }
        /// <summary>Ports the DES and DEC unicast packets are received on, and the DES and DEC ports the driver sends to.</summary>
        public int SsReceiveUnicastPortNumber4MDes { get; set; }
        public int SsReceiveUnicastPortNumber4mDEC { get; set; }
        public int SsSendUnicastPortNumber2Des { get; set; }
        public int SsSendUnicastPortNumber2DEC { get; set; }
        /// <summary>Local tunnel port encrypted packets are sent to.</summary>
        public int SSUdp_rxPortNumber { get; set; }

        /// <summary>Milliseconds without a heartbeat before a DES is offline, and between offline checks.</summary>
        public int HeartBeatTimeOut { get; set; }
        public int HbOfflineChkRetryInterval { get; set; }

        /// <summary>1: card-authorized floors are traced, not sent.</summary>
        public int TestEnvironmentPerformanceTesting { get; set; }

        public int ParallelCCureCardSwipeMessageQueueCount { get; set; }
        public int ParallelOutGoingAckQueueCount { get; set; }
        public int ParallelElevatorServerCardSwipeQueueCount { get; set; }
        public int ParallelPinEntryDecUnicastQueueCount { get; set; }
        public int ParallelHeartBeatMessageQueueCount { get; set; }
        public int ParallelIncomingDecAckQueueCount { get; set; }
        public int ParallelAuditDecUnicastQueueCount { get; set; }
        public int ParallelDecOnlineDESUnicastQueueCount { get; set; }
        public int ParallelIncomingDesAckQueueCount { get; set; }

        public OtisAppconfigReader()
        {
            SsIpAddress = Text("SsIpAddress", "127.0.0.1");
            MulticastIpAddress = Text("MulticastIpAddress", "127.0.0.1");
            ttlval = Number("ttlval", 64);
            IcdVersion = Number("IcdVersion", 2);
            DesMulticastPortNumber = Number("DesMulticastPortNumber", 48800);
            DesMulticastPortNumberV1 = Number("DesMulticastPortNumberV1", 48801);
            SsReceiveMulticastPortNumber4MDes = Number("SsReceiveMulticastPortNumber4MDes", 48802);
            SsReceiveMulticastPortNumber4MDesv1 = Number("SsReceiveMulticastPortNumber4MDesv1", 48803);
            SSReceiveUnicastHeartbeatPortNumber4mDES = Number("SSReceiveUnicastHeartbeatPortNumber4mDES", 48804);
            DESUnicastHeartbeatPortNumber = Number("DESUnicastHeartbeatPortNumber", 48805);
            SsReceiveUnicastPortNumber4MDes = Number("SsReceiveUnicastPortNumber4MDes", 48806);
            SsReceiveUnicastPortNumber4mDEC = Number("SsReceiveUnicastPortNumber4mDEC", 48807);
            SsSendUnicastPortNumber2Des = Number("SsSendUnicastPortNumber2Des", 48808);
            SsSendUnicastPortNumber2DEC = Number("SsSendUnicastPortNumber2DEC", 48809);
            SSUdp_rxPortNumber = Number("SSUdp_rxPortNumber", 48810);
            HeartBeatTimeOut = Number("HeartBeatTimeOut", 10000);
            HbOfflineChkRetryInterval = Number("HbOfflineChkRetryInterval", 1000);
            TestEnvironmentPerformanceTesting = Number("TestEnvironmentPerformanceTesting", 0);
            ParallelCCureCardSwipeMessageQueueCount = Number("ParallelCCureCardSwipeMessageQueueCount", 4);
            ParallelOutGoingAckQueueCount = Number("ParallelOutGoingAckQueueCount", 2);
            ParallelElevatorServerCardSwipeQueueCount = Number("ParallelElevatorServerCardSwipeQueueCount", 4);
            ParallelPinEntryDecUnicastQueueCount = Number("ParallelPinEntryDecUnicastQueueCount", 2);
            ParallelHeartBeatMessageQueueCount = Number("ParallelHeartBeatMessageQueueCount", 1);
            ParallelIncomingDecAckQueueCount = Number("ParallelIncomingDecAckQueueCount", 2);
            ParallelAuditDecUnicastQueueCount = Number("ParallelAuditDecUnicastQueueCount", 2);
            ParallelDecOnlineDESUnicastQueueCount = Number("ParallelDecOnlineDESUnicastQueueCount", 1);
            ParallelIncomingDesAckQueueCount = Number("ParallelIncomingDesAckQueueCount", 2);
            // 087 reads these as 0 when the key is missing: a retry time-out of 0 would resend at once.
            if (RetryTimeOutMilliseconds == 0) RetryTimeOutMilliseconds = (ushort)Number("RetryTimeOutMilliseconds", 1000);
            if (NumberOfRetries == 0) NumberOfRetries = (ushort)Number("NumberOfRetries", 3);
            if (EsHeartbeatIntervalinMiliseconds == 0) EsHeartbeatIntervalinMiliseconds = Number("ESHeartbeatIntervalinMiliseconds", 1000);
            if (IgnoreTransactionsInterval == TimeSpan.Zero) IgnoreTransactionsInterval = TimeSpan.FromSeconds(Number("OldTransactionsInSeconds", 30));
        }

        private static string Text(string key, string defaultValue)
        {
            var value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrWhiteSpace(value) ? defaultValue : value.Trim();
        }

        private static int Number(string key, int defaultValue)
        {
            int value;
            return int.TryParse(ConfigurationManager.AppSettings[key], out value) ? value : defaultValue;
        }
    }
}
