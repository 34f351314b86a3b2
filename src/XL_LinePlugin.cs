using Rhino;
using Rhino.PlugIns;

namespace XL_Line
{
    public class XL_LinePlugin : Rhino.PlugIns.PlugIn
    {
        /// <summary>
        /// Keeps the instance Rhino creates so that it can be reached through Instance.
        /// </summary>
        public XL_LinePlugin()
        {
            Instance = this;
        }

        ///<summary>Gets the only instance of the XL_LinePlugin plug-in.</summary>
        public static XL_LinePlugin Instance { get; private set; }
    }
}
