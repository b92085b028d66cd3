using System;

namespace BelviRo
{
    public static class Toolbox
    {
        // renvoi l'heure courante pour l'ajouter au fin d'URL pour éviter la mise en cache par proxy etc...
        public static string GetHeure()
        {
            // Local time without zero padding, so 9:05 ends in "_9_5". The value changes once per
            // minute.
            return DateTime.Now.Year.ToString() + "_" + DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString();
        }

        public static string GetBitVersion()
        {
            string bitVersion = "64";
            // Checks the operating system's bitness, not the running process's.
            if (!Environment.Is64BitOperatingSystem)
            {
                bitVersion = "32";
            }
            return bitVersion;
        }
    }
}
