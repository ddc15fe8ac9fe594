/*
 * Shows the EasyJoy32 form and runs the message loop until that form closes.
 */
using System;
using System.Windows.Forms;

namespace EasyJoy32
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new EasyJoy32());
        }
    }
}
