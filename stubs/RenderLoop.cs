// Stand-in for SharpDX.Windows.RenderLoop: runs the render callback once a frame on the UI
// thread, keeping the window's events flowing, until the control is closed.
using System;
using System.Windows.Forms;

namespace SharpDX.Windows
{
    public static class RenderLoop
    {
        /// <summary>
        /// Frames come from a timer on the control's own message loop, so Run returns at once: Mono
        /// shows a form only after its Load handler returns, and Run is called from Load. A frame
        /// that is still running (a message box in the callback) holds the next one back.
        /// useApplicationDoEvents is not needed here.
        /// </summary>
        public static void Run(Control form, Action renderCallback, bool useApplicationDoEvents = false)
        {
            Timer frames = new Timer();
            frames.Interval = 15;
            frames.Tick += (sender, e) =>
            {
                frames.Stop();
                if (form.IsDisposed) {
                    frames.Dispose();
                    return;
                }
                renderCallback();
                frames.Start();
            };
            frames.Start();
        }
    }
}
