// Stand-in for the JALBERIO client framework's exception type.
using System;

namespace JALBERIO.Unified.Client.Framework
{
    [Serializable]
    public class ACVSException : Exception
    {
        public ACVSException(string message) : base(message) { }
        public ACVSException(string message, Exception innerException) : base(message, innerException) { }
    }
}
