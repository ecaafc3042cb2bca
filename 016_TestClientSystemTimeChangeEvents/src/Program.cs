/*
 * Subscribes a console handler to the static SystemClockChanged event, then runs a Windows Forms
 * message loop on a new SystemTimeChangeEvents instance, printing the current time whenever the
 * event fires.
 */
using System;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Server.SystemTimeChangeEvents;

namespace TestClientSystemTimeChangeEvents
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // The handler is attached before Application.Run blocks, so it is in place for the
                // whole message loop.
                SystemTimeChangeEvents.SystemClockChanged += new SystemTimeChangeEvents.TimeChangedDelegate (SystemTimeChangeEvents_SystemClockChanged);
                Application.Run(new SystemTimeChangeEvents());
                Console.ReadLine();
            }
            catch (Exception ex) { }
            finally
            {
                Application.Exit();
            }
        }

        static void SystemTimeChangeEvents_SystemClockChanged()
        {
            Console.WriteLine("System Time Changed as " + DateTime.Now.ToLongTimeString());
        }
    }
}
