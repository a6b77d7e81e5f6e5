using System.Drawing;
using System.Resources;

namespace FreeVideoToApp.Properties
{
    /// <summary>
    /// The program's resources: the form icon, the strings and the category names by culture.
    /// </summary>
    internal static class Resources
    {
        internal static Icon FormIcon
        {
            get { return (Icon)new ResourceManager(typeof(Resources)).GetObject("FormIcon"); }
        }
    }
}
