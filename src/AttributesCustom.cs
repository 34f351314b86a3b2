/*
 * Turns a name, colour and type string into Rhino object attributes for the active document.
 * CreateObjectAttributes starts from the document defaults, records the type in the user
 * dictionary, sets the object colour and a black plot colour, and places the object on a layer
 * named after it, which ObjectLayers finds or creates.
 */
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using System;
using System.Drawing;

namespace XL_Line
{
    public class AttributesCustom
    {
        public Color ColorLine;
        public Curve curve;
        public string Name;

        public string Type;
        public AttributesCustom(string Name, Color colorLine, Curve curve, String Type)
        {
            this.Name = Name;
            ColorLine = colorLine;
            this.curve = curve;
            this.Type = Type;
        }

        public ObjectAttributes CreateObjectAttributes()
        {
            var attribute = RhinoDoc.ActiveDoc.CreateDefaultAttributes();
            attribute.ObjectColor = RhinoDoc.ActiveDoc.Layers.CurrentLayer.Color;
            attribute.Name = Name;
            attribute.UserDictionary.Set("Type", Type);
            attribute.ObjectColor = ColorLine;
            attribute.PlotColor = Color.Black;
            var Layer = new ObjectLayers(Name, ColorLine);
            attribute.LayerIndex = Layer.Check_AddLayer();
            return attribute;
        }
    }

    public class ObjectLayers
    {
        public string Layername;
        public Color Layercolor;
        /// <summary>
        /// Bound to whichever document is active when the instance is created.
        /// </summary>
        private readonly RhinoDoc doc = RhinoDoc.ActiveDoc;
        public ObjectLayers(string Layername, Color Layercolor)
        {
            this.Layername = Layername;
            this.Layercolor = Layercolor;
        }

        public int Check_AddLayer()
        {
            // FindName gives null when no layer has that name, so -1 marks it missing and a new
            // layer is added.
            int index = doc.Layers.FindName(Layername)?.Index ?? -1;
            if (index >= 0)
            {
                return index;
            }

            index = doc.Layers.Add(Layername, this.Layercolor);
            return index;

        }
    }
}
