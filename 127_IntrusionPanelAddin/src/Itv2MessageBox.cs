/*
 * Shows a message in a fixed-size 800 by 400 window that hosts a MessageForm, blocking the caller
 * until the user closes it.
 */
using System.Windows;
using System.Windows.Controls;

namespace IntrusionPanelAddin
{
    public static class Itv2MessageBox
    {
        public static void Show(string caption, string message)
        {
            Window win = new Window();
            win.Title = caption;
            win.ResizeMode = ResizeMode.NoResize;
            win.Width = 800;
            win.Height = 400;
            MessageForm msg = new MessageForm(message);
            win.Content = msg;
            win.ShowDialog();
        }


    }
}
