// Stand-in for the Rhino host (RhinoCommon): picking a point on the command line, written from
// the plug-in's calls. Get() reads standard input: "x,y,z" or "x,y" is a click there, an option's
// name picks it, an empty line is Enter, a key name of System.Windows.Forms.Keys is a key press,
// and Escape or the end of input cancels.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Rhino.Commands;
using Rhino.Display;
using Rhino.Geometry;

namespace Rhino.Input
{
    public enum GetResult { Cancel, Nothing, Option, Point }
}

namespace Rhino.Input.Custom
{
    public class CommandLineOption
    {
        internal CommandLineOption(string englishName) => EnglishName = englishName;
        public string EnglishName { get; }
    }

    public class GetPointDrawEventArgs : EventArgs
    {
        internal GetPointDrawEventArgs(Point3d currentPoint) => CurrentPoint = currentPoint;
        public Point3d CurrentPoint { get; }
        public DisplayPipeline Display { get; } = new DisplayPipeline();
    }

    public class GetPoint
    {
        internal static GetPoint Active;
        private readonly List<CommandLineOption> options = new List<CommandLineOption>();
        private string prompt;
        private bool acceptNothing;
        private Point3d cursor = Point3d.Origin;
        private Point3d point;
        private CommandLineOption option;
        private GetResult result;

        public void SetCommandPrompt(string prompt) => this.prompt = prompt;
        /// <summary>
        /// The stub ignores showDistanceInStatusBar and also moves its cursor to the base point, so
        /// a redraw before the next click draws there; Rhino only records the base point.
        /// </summary>
        public void SetBasePoint(Point3d basePoint, bool showDistanceInStatusBar) => cursor = basePoint;
        public void AcceptNothing(bool enable) => acceptNothing = enable;
        public Point3d Point() => point;
        public CommandLineOption Option() => option;

        public int AddOption(string englishName)
        {
            options.Add(new CommandLineOption(englishName));
            return options.Count;
        }

        public Result CommandResult() =>
            result == GetResult.Cancel ? Result.Cancel : result == GetResult.Nothing ? Result.Nothing : Result.Success;

        public GetResult Get()
        {
            Active = this;
            try
            {
                result = Read();
            }
            finally
            {
                Active = null;
            }
            return result;
        }

        private GetResult Read()
        {
            string names = string.Join(" ", options.Select(o => o.EnglishName));
            while (true)
            {
                RhinoApp.WriteLine(prompt + (names.Length > 0 ? " ( " + names + " )" : "") + ":");
                string line = Console.ReadLine()?.Trim();
                if (line == null || line.Equals("Escape", StringComparison.OrdinalIgnoreCase))
                    return GetResult.Cancel;
                if (line.Length == 0 && acceptNothing)
                    return GetResult.Nothing;
                if (TryParsePoint(line, out point))
                {
                    cursor = point;
                    // Dynamic drawing runs once, at the typed point, just before Get returns; in
                    // Rhino it runs again each time the mouse moves during the pick.
                    DrawAtCursor();
                    return GetResult.Point;
                }
                option = options.FirstOrDefault(o => o.EnglishName.Equals(line, StringComparison.OrdinalIgnoreCase));
                if (option != null)
                    return GetResult.Option;
                string key = Enum.GetNames(typeof(Keys)).FirstOrDefault(n => n.Equals(line, StringComparison.OrdinalIgnoreCase));
                if (key != null)
                    RhinoApp.OnKeyboardEvent((int)Enum.Parse(typeof(Keys), key));
                else
                    RhinoApp.WriteLine("Not understood: " + line);
            }
        }

        private static bool TryParsePoint(string text, out Point3d point)
        {
            var parts = text.Split(',');
            var values = new double[3];
            point = Point3d.Unset;
            if (parts.Length < 2 || parts.Length > 3)
                return false;
            for (int i = 0; i < parts.Length; i++)
            {
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                    return false;
            }
            point = new Point3d(values[0], values[1], values[2]);
            return true;
        }

        internal void DrawAtCursor() => OnDynamicDraw(new GetPointDrawEventArgs(cursor));

        protected virtual void OnDynamicDraw(GetPointDrawEventArgs e)
        {
        }
    }
}
