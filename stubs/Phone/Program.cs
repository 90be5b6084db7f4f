// Stands in for the phone: it starts CountIT as Windows Phone does, takes the user's actions from standard
// input, one a line, and after each prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;
using CountIT;
using Microsoft.Devices.Sensors;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

// Each action is followed by the queued dispatcher work, one Rendering tick and a printout of the
// screen; on a phone the dispatcher and rendering run on their own between inputs, here only at
// these points.
var app = new App();
var service = PhoneApplicationService.Current;
var frame = app.RootFrame;
frame.NavigationFailed += (sender, e) => Console.WriteLine("navigation failed: " + e.Uri);
service.Launch();
var start = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties/WMAppManifest.xml")).Descendants("DefaultTask").First();
frame.Navigate(new Uri("/" + start.Attribute("NavigationPage").Value, UriKind.Relative));
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', 3);
    var bar = frame.Page.ApplicationBar;
    var target = words.Length > 1 ? frame.Page.FindName(words[1]) : null;
    if (target is Control { IsEnabled: false })
    {
        Console.WriteLine(words[1] + " is disabled");
        continue;
    }
    switch (words[0])
    {
        case "tap" when target is CheckBox check:
            check.IsChecked = check.IsChecked != true;
            break;
        case "tap" when target is Button button:
            button.Tap();
            break;
        case "type" when target is TextBox box:
            foreach (var c in words[2])
            {
                Press(box, char.IsDigit(c) ? Key.D0 + (c - '0') : char.IsAsciiLetter(c) ? Key.A + (char.ToUpperInvariant(c) - 'A') : Key.Unknown, c.ToString());
            }
            break;
        case "key" when target is TextBox box:
            Press(box, Enum.Parse<Key>(words[2]), "");
            break;
        case "slide" when target is Slider slider:
            slider.Value = double.Parse(words[2], CultureInfo.InvariantCulture);
            break;
        case "appbar" when bar != null:
        case "menu" when bar != null:
            ((ApplicationBarMenuItem)(words[0] == "menu" ? bar.MenuItems : bar.Buttons)[int.Parse(words[1])]).Tap();
            break;
        case "back" when frame.Pages.Count > 1:
            frame.GoBack();
            break;
        case "back":
            frame.Leave();
            service.Close();
            IsolatedStorageSettings.ApplicationSettings.Save();
            return;
        case "shake":
            var g = words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1;
            foreach (var reading in new[] { new Vector3(g, g, -1), new Vector3(-g, -g, -1), new Vector3(0, 0, -1), new Vector3(0, 0, -1) })
            {
                Accelerometer.Read(reading);
            }
            break;
        case "rotate":
            frame.Page.Rotate(Enum.Parse<PageOrientation>(words[1]));
            break;
        case "home":
            frame.Leave();
            service.Deactivate();
            IsolatedStorageSettings.ApplicationSettings.Save();
            Console.WriteLine("== (home)");
            // The process stays alive while deactivated, so a later "resume" rebuilds the top page
            // from its address while the service's State is still in memory, unlike a tombstoned
            // phone app.
            continue;
        case "resume":
            service.Activate();
            frame.Resume();
            break;
        default:
            Console.WriteLine("not understood: " + line);
            continue;
    }
    Dispatcher.Run();
    CompositionTarget.Render();
    Show();
}

void Press(TextBox box, Key key, string text)
{
    var e = new KeyEventArgs { Key = key };
    box.Press(e);
    if (!e.Handled)
    {
        box.Text = key == Key.Back ? box.Text[..Math.Max(0, box.Text.Length - 1)] : box.Text + text;
    }
}

void Show()
{
    if (app.RootVisual != frame)
    {
        return;
    }
    var page = frame.Page;
    Console.WriteLine("== " + page.GetType().Name);
    if (page.ApplicationBar is ApplicationBar bar)
    {
        Console.WriteLine("appbar: " + string.Join(" | ", bar.Buttons.Concat(bar.MenuItems).Cast<ApplicationBarMenuItem>().Select(b => b.Text)));
    }
    Print(page, "");
    var sounds = AudioManager.soundBank?.Where(s => s.Value.State == SoundState.Playing).ToList() ?? new();
    foreach (var sound in sounds)
    {
        Console.WriteLine("sound " + sound.Key);
    }
    // The next action waits here until every sound that was playing when the screen was printed
    // has stopped, which a phone does not do.
    while (sounds.Any(s => s.Value.State == SoundState.Playing))
    {
        Thread.Sleep(10);
    }
}

void Print(FrameworkElement scope, string indent)
{
    foreach (var (name, element) in scope.Names)
    {
        Console.WriteLine(indent + name + ": " + element switch
        {
            CheckBox c => "CheckBox \"" + c.Content + "\" " + (c.IsChecked == true ? "checked" : "unchecked"),
            TextBox t => "TextBox \"" + t.Text + "\"",
            Slider s => "Slider " + s.Value.ToString(CultureInfo.InvariantCulture),
            TextBlock b => "TextBlock \"" + b.Text + "\"",
            Run r => "Run \"" + r.Text + "\"",
            VideoBrush { Camera: null } => "VideoBrush, no camera",
            VideoBrush v => "VideoBrush camera " + v.Camera.CameraType + (v.Camera.Closed ? " closed" : "") + ", rotation " + v.RelativeTransform.Rotation,
            _ => element.GetType().Name
        } + (element is Control { IsEnabled: false } ? ", disabled" : ""));
        if (element is UserControl control)
        {
            Print(control, indent + "  ");
        }
    }
}
