/*
 * Plain holder for one Personnel row as cached by Program's personnel-update pass: GUID, first and
 * last name, decoded numeric PIN and the configured PIN length. Each property reads and writes a
 * private field with no checks; Program reads back only the GUID and the PIN.
 */
using System;

namespace NeoPanelMigrationTool
{
    public class personnelrecords
    {
        Guid _personnelguid;
        public Guid _Personnelguid
        {
            get { return _personnelguid; }
            set { _personnelguid = value; }
        }
        string _personnelLname;
        public string _PersonnelLname
        {
            get { return _personnelLname; }
            set { _personnelLname = value; }
        }
        string _personnelFName;
        public string _PersonnelFName
        {
            get { return _personnelFName; }
            set { _personnelFName = value; }
        }

        int _personnelPin;
        public int _PersonnelPin
        {
            get { return _personnelPin; }
            set { _personnelPin = value; }
        }
        int _personnelPinLength;
        public int _PersonnelPinLength
        {
            get { return _personnelPinLength; }
            set { _personnelPinLength = value; }
        }
    }
}
