// The start: plays the Rhino host's part on the stand-in in stubs/RhinoCommon. It opens the
// document, loads the plug-in as Rhino does, then reads typed commands from standard input and
// lists the document's objects after each line.
using System;
using System.Windows.Forms;
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.UI;
using XL_Line;

internal static class Program
{
    private static void Main()
    {
        var doc = RhinoDoc.ActiveDoc = new RhinoDoc();
        new XL_LinePlugin();
        new XL_LineCommand();
        string line;
        while ((line = Console.ReadLine()?.Trim()) != null)
        {
            if (line == "SelAll")
                foreach (var obj in doc.Objects) obj.Select(true);
            else if (line == "DoubleClick" || line == "DoubleClick Right")
                MouseCallback.SendDoubleClick(line == "DoubleClick" ? MouseButtons.Left : MouseButtons.Right);
            else if (line.Length > 0)
                RhinoApp.RunScript(line, true);
            foreach (var obj in doc.Objects)
            {
                var attributes = obj.Attributes;
                var curve = (Curve)obj.Geometry;
                Console.WriteLine("  " + attributes.Name + ", layer " + doc.Layers[attributes.LayerIndex].Name + ", " + attributes.ObjectColor +
                    ", Type " + attributes.UserDictionary.GetString("Type") + ", " + DisplayPipeline.Text(curve.PointAtStart, curve.PointAtEnd));
            }
        }
    }
}
