/*
 * Exception carrying only a message; XML import validation throws it in place of I/O errors.
 */
using System;
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import
{
    public class ImportUserException : Exception
    {
        public ImportUserException(string message) : base(message)
        { }
    }
}
