// Stand-in for the maker's licence server, which can't be had here: it refuses every key.
using System;

namespace ZensaTec.Licensing
{
    public static class LicenseServer
    {
        public static bool Activate(String key)
        {
            return false;
        }
    }
}
