/*
 * Each test gets its own plug-in and an Entry read from a fresh temporary profile, because xUnit
 * builds a new class instance per test. The tests cover properties, presses dropped before
 * Init_event, switch toggling, the LED button range, and when a plug-in button may open its
 * window.
 */
using System;
using System.IO;
using Plugininterface;
using UCCNC_SwLED;
using Xunit;

public class PluginTests
{
    private readonly Entry entry;
    private readonly UCCNCplugin plugin = new UCCNCplugin();

    public PluginTests()
    {
        var profile = Path.GetTempFileName();
        // Button 4902 has no key. The tests expect 4903 and 4904 to open nothing. Only the True
        // flag on 4901 lets it open while moving or while LED 54 is on.
        File.WriteAllText(profile, "[SwLED]\nPluginButton4900=a.dll\n" +
            "PluginButton4901=b.dll,True\nPluginButton4903=c.dll|x\nPluginButton4904=d.dll,maybe\n");
        entry = new Entry(profile);
    }

    private string Press(int button)
    {
        // Cleared so that a press opening nothing returns null, not the previous press's plug-in.
        entry.ShownPlugin = null;
        plugin.Buttonpress_event(button, true);
        return entry.ShownPlugin;
    }

    [Fact]
    public void PropertiesNameTheAuthorAndTheAssemblysVersion()
    {
        var properties = plugin.Getproperties_event(new Entry.Pluginproperties());
        Assert.Equal("Switches and LEDs", properties.pluginname);
        Assert.Equal("Example Author", properties.author);
        Assert.Equal(typeof(UCCNCplugin).Assembly.GetName().Version.ToString(), properties.pluginversion);
    }

    [Fact]
    public void PressesBeforeInitAreDroppedAndInitLoadsTheKeys()
    {
        var output = new StringWriter();
        var console = Console.Out;
        // Output is captured to show that a press made before Init_event prints nothing.
        Console.SetOut(output);
        try { plugin.Buttonpress_event(4001, true); }
        finally { Console.SetOut(console); }
        Assert.Equal("", output.ToString());

        plugin.Init_event(entry);
        // The dropped press left button 4001 off.
        Assert.False(entry.Getbuttonstate(4001));
        Assert.Equal("a.dll", Press(4900));
    }

    [Fact]
    public void SwitchButtonTogglesOnEachPress()
    {
        plugin.Init_event(entry);
        Press(4899);
        Assert.True(entry.Getbuttonstate(4899));
        Press(4899);
        Assert.False(entry.Getbuttonstate(4899));
    }

    [Fact]
    public void LedButtonTogglesItsLedAndItselfWithinRange()
    {
        plugin.Init_event(entry);
        Press(5003);
        Assert.True(entry.GetLED(3) && entry.Getbuttonstate(5003));
        Press(5003);
        Assert.False(entry.GetLED(3) || entry.Getbuttonstate(5003));

        int max = entry.GetMaxLED();
        Press(5000 + max);
        Assert.True(entry.GetLED(max));
        // 5001 plus max is past the last LED and 5000 is below the first, so neither button
        // switches on.
        Press(5001 + max);
        Press(5000);
        Assert.False(entry.Getbuttonstate(5001 + max) || entry.Getbuttonstate(5000));
    }

    [Fact]
    public void PluginButtonOpensItsPluginOnlyWhenAllowed()
    {
        plugin.Init_event(entry);
        Assert.Equal("a.dll", Press(4900));
        // Motion blocks button 4900 but not button 4901.
        entry.Moving = true;
        Assert.Null(Press(4900));
        Assert.Equal("b.dll", Press(4901));
        entry.Moving = false;
        // LED 54 on blocks 4900 the same way that motion does.
        entry.SetLED(true, 54);
        Assert.Null(Press(4900));
        Assert.Equal("b.dll", Press(4901));

        entry.SetLED(false, 54);
        Assert.Null(Press(4902));
        Assert.Null(Press(4903));
        Assert.Null(Press(4904));
    }
}
