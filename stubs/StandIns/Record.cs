// What the stand-ins were asked to do (scene loads, ads, banners, URLs, shares, vibrations,
// achievements, analytics, logs), kept where a test can read it and the example prints it.
using System;
using System.Collections.Generic;

namespace StandIns
{
    public static class Record
    {
        public static readonly List<string> Lines = new List<string>();
        public static event Action<string> Written;

        public static void Write(string kind, string what)
        {
            string line = kind + ": " + what;
            Lines.Add(line);
            Written?.Invoke(line);
        }

        public static bool Has(string line)
        {
            return Lines.Contains(line);
        }
    }
}
