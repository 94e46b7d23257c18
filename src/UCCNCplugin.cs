using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Plugininterface;
using System;
using System.Reflection;
using System.Threading;

namespace UCCNC_SwLED;

public class UCCNCplugin
{
    internal Entry UC;
    internal bool LoopStop;
    internal bool LoopWorking;
    public UCCNCplugin()
    {
        FirstRun = true;
        // 101 entries cover indexes 0..100, read from keys PluginButton4900 to PluginButton5000.
        PluginDLLs = new string[101];
        KeysEnabled = false;
        IsMovingFlag = false;
    }

    private bool FirstRun;
    private string[] PluginDLLs;
    private bool KeysEnabled;
    private bool IsMovingFlag;

    // *** Init plugin event ***
    public void Init_event(Entry UC)
    {
        // *** Do not remove or modify this method, it is essential ***
        this.UC = UC;

        // UBound returns the last index (100), so the loop runs 101 times, inclusive.
        for (int i = 0; i <= Information.UBound(PluginDLLs, 1); i++)
            PluginDLLs[i] = UC.Readkey("SwLED", "PluginButton" + (i + 4900).ToString("D3"), "");
        // Set last, so button presses are ignored until every key has been read.
        KeysEnabled = true;
    }


    // *** Plugin properties event ***
    public Entry.Pluginproperties Getproperties_event(Entry.Pluginproperties Properties)
    {
        // *** Do not remove or modify this method, it is essential ***

        Properties.author = "Example Author";
        Properties.pluginname = "Switches and LEDs";
        Properties.pluginversion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

        return Properties;
    }


    // *** Plugin configuration event ***
    public void Configure_event()
    {
        // *** Do not remove or modify this method, it is essential ***
    }


    // *** Plugin startup event ***
    public void Startup_event()
    {
        // *** Do not remove or modify this method, it is essential ***
    }


    // *** Plugin show up event ***
    public void Showup_event()
    {
        // *** Do not remove or modify this method, it is essential ***
    }


    // *** Plugin shut down event ***
    public void Shutdown_event()
    {
        // *** Do not remove or modify this method, it is essential ***
    }


    // *****************************************************************************************
    // ***** Processing events *****
    // ***** You can find the details of the events in emc_plugins documentation ********
    // ***** https://www.cncdrive.com/emc_plugins ****************************************
    // ***********************************************************************************

    // *** Loop event ***
    public void Loop_event()
    {
        // *** Do not remove or modify this line ***
        if ( LoopStop )
            return;
        // *** Do not remove or modify this line ***

        LoopWorking = true;

        if ( FirstRun )
        {
            FirstRun = false;
        }

        LoopWorking = false;
    }


    // *** Plugin function handler event ***
    public object Informplugin_event(object Message)
    {
        return true;
    }


    // *** Plugin to plugin informational event ***
    public void Informplugins_event(object Message)
    {
        // *** Message always contains a string in this function ***
    }


    // *** Plugin button press event ***
    // ButtonNumber is the number of the button pressed
    // OnScreen is true if the button is pressed on the on-screen user interface, false when pressed on panel/keyboard
    // The button number is specified in the "PlugIn.Configure.Buttons" tab
    // You can use any number, the settings for those buttons doesn't even have to exist in the UCCNC configuration
    // You can check for premade functions in the UCCNC Configure interface as in which number they are assigned to
    // If your plugin button number conflicts with those it can create issues in running your plugin
    // Do not use numbers from 1000 till 1999 as those are reserved for use by UCCNC itself
    public void Buttonpress_event(int ButtonNumber, bool OnScreen)
    {
        // Presses that arrive before Init_event are dropped, because UC and PluginDLLs are not
        // ready yet.
        if (KeysEnabled == false)
        {
            return;
        }

        try
        {
            if ((ButtonNumber >= 4000) & (ButtonNumber < 4900))
            {
                // Toggles the button: its state is turned off when on and on when off.
                if (UC.Getbuttonstate(ButtonNumber))
                    UC.Switchbutton(true, false, ButtonNumber);
                else
                    UC.Switchbutton(true, true, ButtonNumber);
            }

            // The && short-circuits, so the array is read only for 4900..4999, which maps to index
            // 0..99. Index 100 is loaded in Init_event but no button reaches it.
            if ((ButtonNumber >= 4900) & (ButtonNumber < 5000) && !string.IsNullOrEmpty(PluginDLLs[ButtonNumber - 4900]))
            {
                var sPluginDatas = PluginDLLs[ButtonNumber - 4900].Split('|');
                // The first part is "path,flag". The flag is optional and defaults to false.
                var pluginParameters = sPluginDatas[0].Split(',');

                bool bAlwaysActive = false;
                if (Information.UBound(pluginParameters, 1) > 0)
                {
                    // Convert.ToBoolean accepts only "True" or "False", ignoring case. Any other
                    // text throws, and the catch below swallows it, so the press does nothing.
                    bAlwaysActive = Convert.ToBoolean(pluginParameters[1]);
                }

                // Parsed as (IsMoving() | LED 54) == false, or'd with bAlwaysActive, because ==
                // binds tighter than |. Opening needs exactly one '|'-separated part, and either
                // no motion and LED 54 off, or the always-active flag.
                if ((Information.UBound(sPluginDatas, 1) == 0) && ((IsMoving() |UC.GetLED(54)) == false | bAlwaysActive))
                {
                    UC.Pluginshowup(pluginParameters[0]);
                }
            }

            // The lower bound is strict, so 5000 itself is never handled. Button 5000+n toggles
            // LED n for n from 1 to GetMaxLED, and the button state follows the LED.
            if ((ButtonNumber > 5000) & (ButtonNumber <= (5000 + UC.GetMaxLED())))
            {
                if (UC.GetLED(ButtonNumber - 5000))
                {
                    UC.SetLED(false, ButtonNumber - 5000);
                    UC.Switchbutton(true, false, ButtonNumber);
                }
                else
                {
                    UC.SetLED(true, ButtonNumber - 5000);
                    UC.Switchbutton(true, true, ButtonNumber);
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure during a press is only logged to the console and never reaches the host.
            Console.WriteLine("SwLED: " + ex.Message);
        }
    }


    // *** Plugin textfield clicked event ***
    // labelnumber is the number of the textfield which was clicked, the ismainscreen will define if it was the main screen or a tabpage 
    // for instance: LabelNumber=1000 and IsMainscreen=True will mean that the first textfield in the Plugin.Main tab was clicked on the main screen
    public void Textfieldclick_event(int labelnumber, bool Ismainscreen)
    {
        if (Ismainscreen & (labelnumber == 1000))
        {

        }
    }


    // *** Plugin textfield text typed event ***
    // labelnumber is the number of the textfield which was clicked, the ismainscreen will define if it was the main screen or a tabpage 
    // text property will contain the typed text
    // for instance: LabelNumber=1000 and IsMainscreen=True will mean that the first textfield in the Plugin.Main tab was clicked on the main screen
    public void Textfieldtexttyped_event(int labelnumber, bool Ismainscreen, string text)
    {
        if (Ismainscreen & (labelnumber == 1000))
        {

        }
    }

    private bool IsMoving()
    {
        // UC.IsMoving is called on a separate thread that copies the caller's culture, and the
        // caller busy-waits until it finishes.
        var worker = new Thread(CheckIsMoving);
        worker.CurrentCulture = Thread.CurrentThread.CurrentCulture;
        worker.Start();
        do
        {
        }
        while (worker.IsAlive);
        // Read only after the worker thread has ended, so it holds the value from this call.
        return IsMovingFlag;
    }

    private void CheckIsMoving()
    {
        IsMovingFlag = UC.IsMoving();
    }
}
