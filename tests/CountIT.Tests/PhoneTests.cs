/*
 * Runs the simulator as a separate process for each script and checks what its screens show.
 * Screens feeds the script as input lines and cuts the output at each "== " heading, so every
 * element after the first is one printout; output written during an action lands at the end of the
 * printout before it. xUnit makes a new instance for each test, so each test gets its own settings
 * folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CountIT.Tests
{
    public class PhoneTests
    {
        private readonly string store = Directory.CreateTempSubdirectory().FullName;

        private string[] Screens(string script)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Phone.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
            // Selects OpenAL Soft's null output so sounds can play without an audio device;
            // XDG_DATA_HOME puts the isolated settings store under this test's temporary folder.
            start.Environment["ALSOFT_DRIVERS"] = "null";
            start.Environment["XDG_DATA_HOME"] = store;
            using var phone = Process.Start(start);
            phone.StandardInput.Write(script.Replace(";", "\n") + "\n");
            // Closing input ends the simulator's read loop if no final "back" has, so ReadToEnd
            // returns.
            phone.StandardInput.Close();
            return phone.StandardOutput.ReadToEnd().Split("== ");
        }

        private void Shows(string script, params string[] texts)
        {
            var screen = Screens(script)[^1];
            Array.ForEach(texts, text => Assert.Contains(text, screen));
        }

        [Fact]
        public void Start_shows_the_main_page_with_its_texts() => Shows("", "MainPage", "appbar: azzera | impostazioni | aiuto", "\"Modalità spia\" unchecked");

        [Fact]
        public void Tapping_the_lcd_counts_with_a_click() => Shows("tap btnLcd;tap btnLcd", "Run \"2\"", "sound click");

        [Fact]
        public void A_shake_counts_over_the_threshold_and_only_on_the_main_page() => Shows("shake;shake 0.2;appbar 1;shake;back", "Run \"1\"");

        [Fact]
        public void Every_multiple_plays_the_cimbal()
        {
            var screens = Screens("appbar 1;tap chkEvidenzia;key txtMultipli Back;key txtMultipli Back;type txtMultipli 2;back;tap btnLcd;tap btnLcd;tap btnLcd");
            // Each printout ends with a newline, so [^2] is its last line, the sound of that tap:
            // counts 1, 2 and 3 with multiples of 2 give click, cimbal, click.
            Assert.Equal("sound click|sound cimbal|sound click", string.Join('|', screens[^3..].Select(s => s.Split('\n')[^2])));
        }

        [Fact]
        public void Reset_asks_and_a_dismissed_reset_keeps_the_count()
        {
            // The first answer to the reset question is the line "back", read by the message box
            // rather than the main loop, so it cancels; "ok" then confirms the second.
            var screens = Screens("tap btnLcd;appbar 0;back;appbar 0;ok");
            Assert.Contains("Run \"1\"\n[Attenzione] Azzerare il conteggio?", screens[^2]);
            Assert.Contains("Run \"\"\nsound delete", screens[^1]);
        }

        [Fact]
        public void Settings_open_take_only_digits_and_the_main_page_uses_them()
        {
            var screens = Screens("appbar 1;type txtMultipli 3;tap chkSound;tap chkEvidenzia;type txtMultipli a1;back;tap btnLcd");
            // "type txtMultipli 3" prints no screen, so its message falls into the settings
            // printout six from the end.
            Assert.Contains("txtMultipli is disabled", screens[^6]);
            Assert.Contains("TextBox \"101\"", screens[^3]);
            Assert.EndsWith("vibrate 100 ms\n", screens[^2]);
        }

        [Fact]
        public void A_non_numeric_multiple_turns_highlighting_off() => Shows("appbar 1;tap chkEvidenzia;key txtMultipli Back;key txtMultipli Back;back;appbar 1", "multipli di\" unchecked", "TextBox \"0\", disabled");

        [Fact]
        public void Settings_last_across_launches()
        {
            Screens("appbar 1;tap chkSound;slide sldSensibility 0.6;back;back");
            Shows("appbar 1", "\"Suono\" unchecked", "Slider 0.6");
        }

        [Fact]
        public void Help_shows_its_text() => Shows("menu 0", "txtHelp: TextBlock \"" + AppResources.helpText);

        [Fact]
        public void Spy_mode_shows_the_front_camera_turned_and_closes_it()
        {
            var screens = Screens("tap chkSpyMode;rotate LandscapeRight;rotate LandscapeLeft;appbar 1;back;tap chkSpyMode");
            Assert.Contains("camera FrontFacing, rotation 90", screens[^6]);
            Assert.Contains("rotation -180", screens[^5]);
            Assert.Contains("rotation 0", screens[^4]);
            Assert.Contains("\" checked", screens[^2]);
            Assert.Contains("camera FrontFacing closed", screens[^1]);
        }

        [Fact]
        public void After_a_tombstoned_return_the_count_and_spy_mode_are_back() => Shows("tap btnLcd;tap btnLcd;tap btnLcd;tap chkSpyMode;home;resume", "Run \"3\"", "\" checked");
    }
}
