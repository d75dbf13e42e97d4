/*
 * Keeps a logo file path in the "LogoPath" registry value directly under \Configuration\; reading
 * returns "" when nothing is stored.
 */
using System;

namespace Alravio.Configuration
{
    class Logo
    {
        private static String logoRelPath = "\\Configuration\\";

        public static String LogoPath
        {
            get
            {
                String path = (String)Util.Registry.GetFromRegistry("LogoPath", logoRelPath);
                if (path == null) path = "";

                return path;
            }
            set
            {
                Util.Registry.StoreInRegistry("LogoPath",value, logoRelPath);
            }
        }
    }
}
