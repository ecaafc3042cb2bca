/*
 * Holds the add-in name shared by publication, handler registration and the context menu.
 */
using System;

namespace IntrusionVirtualZoneAddin
{
    public class Constants
    {
        public const String Addin = "ITV2VirtualZoneAddin";
    }
}
