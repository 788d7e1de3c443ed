/*
 * Holds a single process-wide path in a static field; the property stores and returns it
 * unchanged.
 */
using System.IO;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    public class AssemblyDirectory
    {
        static string _path;

        public static string Path
        {
            get { return AssemblyDirectory._path; }
            set { AssemblyDirectory._path = value; }
        }

    }
}
