using Rhino;
using Rhino.Collections;
using Rhino.Geometry;
using Rhino.Input.Custom;
using System.Linq;
using GetPoint = Rhino.Input.Custom.GetPoint;
using GetPointDrawEventArgs = Rhino.Input.Custom.GetPointDrawEventArgs;

namespace XL_Line
{
    public class GetXLCurve : GetPoint
    {
        private RhinoList<string> Directions { get; set; }

        public GetXLCurve(RhinoList<string> Directions)
        {
            this.Directions = Directions;
        }
        /// <summary>
        /// Draws a preview line through the cursor based on the first entry of Directions; with an
        /// empty list only the default drawing runs.
        /// </summary>
        protected override void OnDynamicDraw(GetPointDrawEventArgs e)
        {
            if (!Directions.Any())
            {
                base.OnDynamicDraw(e);
                return;
            }

            switch (Directions[0])
            {
                case "1":
                    var xLCurve = new XLCurve(e.CurrentPoint);
                    e.Display.DrawCurve(xLCurve.createVertical(), RhinoDoc.ActiveDoc.Layers.CurrentLayer.Color);
                    break;

                // "2" draws the horizontal line in the current layer colour.
                case "2":
                    var xLCurve1 = new XLCurve(e.CurrentPoint);
                    e.Display.DrawCurve(xLCurve1.createHorizontal(), RhinoDoc.ActiveDoc.Layers.CurrentLayer.Color);
                    break;
            }

            base.OnDynamicDraw(e);
        }
    }
}
