/*
 * Runs the shared-library registry update once and prints any exception it raises, so the failure
 * is printed rather than left unhandled.
 */
using System;

namespace SharedLibUtility
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                Utilty.UpdateSharedLibReferenceCount();
            }
            catch (Exception x)
            {
                Console.WriteLine("Exceptio occured in Shared Lib Ref Count Incrementer {0}", x);
            }
        }
    }
}
