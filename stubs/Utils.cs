// Stand-in for the maker's utility and constants libraries.
using System;
using System.Reflection;

namespace QuareFen.Utils
{
    public static class ApplicationVersion
    {
        public static Version GetCurrentApplicationVersion()
        {
            return Assembly.GetEntryAssembly().GetName().Version;
        }
    }
}

namespace QuareFen.Constants.Analytics
{
}
