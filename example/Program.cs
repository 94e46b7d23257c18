// Plays the host program's part, in its order: usage PROFILE BUTTON...
using System;
using System.Linq;
using Plugininterface;
using UCCNC_SwLED;

// Runs the plug-in through properties, init, startup and one loop, then presses each later
// argument as a button number and prints its state before shutdown.
var entry = new Entry(args[0]);
var plugin = new UCCNCplugin();
var properties = plugin.Getproperties_event(new Entry.Pluginproperties());
Console.WriteLine($"{properties.pluginname} {properties.pluginversion} by {properties.author}");
plugin.Init_event(entry);
plugin.Startup_event();
plugin.Loop_event();
string state(bool on) => on ? "on" : "off";
foreach (int button in args.Skip(1).Select(int.Parse))
{
    plugin.Buttonpress_event(button, true);
    Console.Write($"Button {button}: {state(entry.Getbuttonstate(button))}");
    // Only buttons 5001 up to 5000 plus the highest LED number have an LED; button 5003 prints LED
    // 3.
    if (button > 5000 && button <= 5000 + entry.GetMaxLED())
        Console.Write($", LED {button - 5000}: {state(entry.GetLED(button - 5000))}");
    Console.WriteLine();
}
plugin.Shutdown_event();
