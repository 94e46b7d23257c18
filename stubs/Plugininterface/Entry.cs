// Stand-in for the host program's own Plugininterface.dll, which cannot be had here.
// It holds only what the plug-in calls: keys read from a profile (INI text), and the
// button, LED and motion states that the host would keep, held in memory.
using System;
using System.Collections.Generic;
using System.IO;

namespace Plugininterface
{
    public class Entry
    {
        public class Pluginproperties
        {
            public string author;
            public string pluginname;
            public string pluginversion;
        }

        // The machine's motion state, idle unless a caller sets it.
        public bool Moving;
        // The plug-in whose window the host was last asked to open.
        public string ShownPlugin;

        private readonly string[] profile;
        private readonly HashSet<int> buttonsOn = new HashSet<int>();
        private readonly bool[] leds = new bool[256];

        public Entry(string profilePath)
        {
            profile = File.ReadAllLines(profilePath);
        }

        public string Readkey(string section, string key, string defaultValue)
        {
            string current = null;
            foreach (var raw in profile)
            {
                var line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2);
                else if (eq > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                         && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(eq + 1).Trim();
            }
            return defaultValue;
        }

        public bool Getbuttonstate(int button) => buttonsOn.Contains(button);

        public void Switchbutton(bool unused, bool on, int button)
        {
            if (on) buttonsOn.Add(button); else buttonsOn.Remove(button);
        }

        public bool GetLED(int led) => leds[led];

        public void SetLED(bool on, int led) => leds[led] = on;

        public int GetMaxLED() => leds.Length - 1;

        public bool IsMoving() => Moving;

        public void Pluginshowup(string plugin)
        {
            ShownPlugin = plugin;
            Console.WriteLine("Host: opens the window of plug-in " + plugin);
        }
    }
}
