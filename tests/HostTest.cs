using System;
using System.IO;
using System.Linq;
using Rhino;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using Xunit;

// The stand-in keeps the active document and the console in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XL_Line.Tests
{
    // Plays the host as example/ does: a new active document for each test, the plug-in loaded
    // once, and input typed on standard input.
    public abstract class HostTest
    {
        static HostTest()
        {
            new XL_LinePlugin();
            new XL_LineCommand();
        }

        protected readonly RhinoDoc Doc = RhinoDoc.ActiveDoc = new RhinoDoc();
        protected string Output = "";

        // Runs the action with the lines as typed input and keeps what it printed in Output.
        protected T Typed<T>(Func<T> action, params string[] lines)
        {
            var stdout = Console.Out;
            var output = new StringWriter();
            Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));
            Console.SetOut(output);
            try
            {
                return action();
            }
            finally
            {
                Console.SetOut(stdout);
                Output = output.ToString();
            }
        }

        protected bool RunXLLine(params string[] lines) => Typed(() => RhinoApp.RunScript("XLLine", true), lines);

        protected RhinoObject Single() => Assert.Single(Doc.Objects);

        protected static string Ends(RhinoObject obj) => Ends((Curve)obj.Geometry);

        protected static string Ends(Curve curve) => DisplayPipeline.Text(curve.PointAtStart, curve.PointAtEnd);

        protected static string Type(RhinoObject obj) => obj.Attributes.UserDictionary.GetString("Type");
    }
}
