/*
 * Settings page that copies the stored options into its controls on arrival and writes the
 * controls back when the user leaves, so no save step is needed. The multiples box is enabled only
 * while the highlight checkbox is checked, and it accepts only digit, Backspace and Delete keys.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace CountIT
{
    public partial class SettingsPage : PhoneApplicationPage
    {
        PhoneApplicationService appservice = PhoneApplicationService.Current;
        public SettingsPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            chkSound.IsChecked = Settings.Sound.Value;
            sldSensibility.Value = Settings.Treshold.Value;
            // The box's enabled state follows the checkbox, as the Checked and Unchecked handlers
            // keep it later.
            txtMultipli.IsEnabled = Settings.EvidenziaMultipli.Value;
            txtMultipli.Text = Settings.Multipli.Value.ToString();
            chkEvidenzia.IsChecked = Settings.EvidenziaMultipli.Value;
                      
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            Settings.Sound.Value = chkSound.IsChecked.Value;
            Settings.Treshold.Value = sldSensibility.Value;
            // This value may be overwritten just below when the multiples text does not parse.
            Settings.EvidenziaMultipli.Value = chkEvidenzia.IsChecked.Value;
            int numeroMultipli;
            // TryParse fails on text outside the int range, such as 99999999999. Highlighting is
            // then turned off and Multipli set to 0, which MainPage treats as no multiple.
            Boolean result = Int32.TryParse(txtMultipli.Text, out numeroMultipli);
            if (result)
            {
                Settings.Multipli.Value = numeroMultipli;
            }
            else
            {
                Settings.EvidenziaMultipli.Value = false;
                Settings.Multipli.Value = 0;
            }
        }

        private void txtMultipli_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.D0:
                case Key.D1:
                case Key.D2:
                case Key.D3:
                case Key.D4:
                case Key.D5:
                case Key.D6:
                case Key.D7:
                case Key.D8:
                case Key.D9:
                case Key.Back:
                case Key.Delete:
                    //Consento la pressione dei tasti 1-9 0 solo i backspace, e delete.
                    break;
                default:
                    // Marking any other key as handled stops it reaching the text box, so letters
                    // and symbols cannot be typed.
                    e.Handled = true;
                    break;
            }
        }

        private void chkEvidenzia_Checked(object sender, RoutedEventArgs e)
        {
            txtMultipli.IsEnabled = true;
        }

        private void chkEvidenzia_Unchecked(object sender, RoutedEventArgs e)
        {
            txtMultipli.IsEnabled = false;
        }
    }
}
