using JALBERIO.Unified.Client.Core.Misc;

namespace IntrusionLiteObjects
{
}
