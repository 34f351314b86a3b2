// Stand-in for the Rhino host (RhinoCommon): drawing in the view and mouse callbacks, written from
// the plug-in's calls. There is no window: each draw call prints one line to standard output.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Rhino.Geometry;

namespace Rhino.Display
{
    public enum PointStyle { ActivePoint }

    public class DisplayPipeline
    {
        public void DrawCurve(Curve curve, Color color, int thickness = 1) =>
            Print("DrawCurve " + Text(curve.PointAtStart, curve.PointAtEnd), color, "thickness " + thickness);

        public void DrawLine(Point3d from, Point3d to, Color color, int thickness) =>
            Print("DrawLine " + Text(from, to), color, "thickness " + thickness);

        public void DrawDot(Point3d location, string text) =>
            Print("DrawDot " + Text(location), Color.Black, "\"" + text + "\"");

        public void DrawPoint(Point3d point, PointStyle style, int radius, Color color) =>
            Print("DrawPoint " + Text(point) + " " + style, color, "radius " + radius);

        // Two ends as the host writes them, each to three decimals at most.
        public static string Text(Point3d from, Point3d to) => Text(from) + " to " + Text(to);

        private static string Text(Point3d point) => "(" + point.ToString("0.###", CultureInfo.InvariantCulture) + ")";

        private static void Print(string what, Color color, string detail) =>
            Console.WriteLine(what + " " + color + " " + detail);
    }
}

namespace Rhino.UI
{
    public class MouseCallbackEventArgs : EventArgs
    {
        internal MouseCallbackEventArgs(MouseButtons button) => Button = button;
        public MouseButtons Button { get; }
    }

    public abstract class MouseCallback
    {
        private static readonly List<MouseCallback> enabled = new List<MouseCallback>();

        public bool Enabled
        {
            get => enabled.Contains(this);
            set
            {
                enabled.Remove(this);
                if (value) enabled.Add(this);
            }
        }

        protected virtual void OnMouseDoubleClick(MouseCallbackEventArgs e)
        {
        }

        // The host's side: a double-click in the view reaches every enabled callback.
        public static void SendDoubleClick(MouseButtons button)
        {
            foreach (var callback in enabled.ToList())
                callback.OnMouseDoubleClick(new MouseCallbackEventArgs(button));
        }
    }
}
