/*
 * Describes what a panel reports about itself: software and protocol version strings, the time of
 * the last synchronization, and capacity limits for zones, users, partitions, fobs, prox tags and
 * outputs. Values are stored as given, with no check that the limits are positive.
 */
using System;

namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects
{
    public class PanelInformation
    {
        private string _swVersion;
        private string _protocolVersion;
        private DateTime _lastSynchronizedTime;
        private int _maxZones;
        private int _maxUsers;
        private int _maxPartitions;
        private int _maxFobs;
        private int _maxProxTags;
        private int _maxOutputs;

        /// <summary>
        /// Leaves LastSynchronizedTime at DateTime.MinValue and every limit at 0, which callers
        /// cannot tell apart from a real zero limit.
        /// </summary>
        public PanelInformation()
        {

        }

        /// <summary>
        /// As in PanelConfiguration, parameters follow alphabetical order. The six int limits sit
        /// next to each other, so swapping two of them compiles without warning.
        /// </summary>
        public PanelInformation(DateTime lastSynchronizedTime, int maxFobs, int maxOutputs, int maxPartitions, int maxProxTags
            , int maxUsers, int maxZones, string protocolVersion, string swVersion)
        {
            this._lastSynchronizedTime = lastSynchronizedTime;   
            this._maxFobs = maxFobs;
            this._maxOutputs = maxOutputs;
            this._maxPartitions = maxPartitions;
            this._maxProxTags = maxProxTags;
            this._maxUsers = maxUsers;
            this._maxZones = maxZones;
            this._protocolVersion = protocolVersion;
            this._swVersion = swVersion;
        }

        public string SwVersion
        { get { return _swVersion; } set { _swVersion = value; } }

        public string ProtocolVersion
        { get { return _protocolVersion; } set { _protocolVersion = value; } }

        public DateTime LastSynchronizedTime
        { get { return _lastSynchronizedTime; } set { _lastSynchronizedTime = value; } }

        public int MaxZones
        { get { return _maxZones; } set { _maxZones = value; } }

        public int MaxUsers
        { get { return _maxUsers; } set { _maxUsers = value; } }

        public int MaxPartitions
        { get { return _maxPartitions; } set { _maxPartitions = value; } }

        public int MaxFobs
        { get { return _maxFobs; } set { _maxFobs = value; } }

        public int MaxProxTags
        { get { return _maxProxTags; } set { _maxProxTags = value; } }

        public int MaxOutputs
        { get { return _maxOutputs; } set { _maxOutputs = value; } }
    }
}
