/*
 * Runs CountIT in the test process with 999999 already in the service state, taps the display, and
 * expects the full-counter warning and an unchanged count.
 */
using System;
using System.IO;
using System.Windows.Controls;
using Microsoft.Phone.Shell;
using Xunit;

namespace CountIT.Tests
{
    [Collection("in process")]
    public class FullCounterTests
    {
        [Fact]
        public void A_full_counter_says_so_and_keeps_the_count()
        {
            var app = new App();
            PhoneApplicationService.Current.State["count"] = 999999;
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            var output = new StringWriter();
            Console.SetOut(output);
            // The message box writes its caption and text to the console and reads its answer
            // there, so both are redirected before the tap.
            Console.SetIn(new StringReader("ok\n"));
            ((Button)app.RootFrame.Page.FindName("btnLcd")).Tap();
            Assert.Contains("[" + AppResources.labelAttenzione + "] " + AppResources.messFullCounter, output.ToString());
            Assert.Equal(999999, ((LCDPanel)app.RootFrame.Page.FindName("lCDPanel1")).Counter);
        }
    }
}
