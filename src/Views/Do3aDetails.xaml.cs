/*
 * Shows one supplication's text and explanation loaded from DoaaBLL, keyed by the integer id held
 * in doadid. Swipes move that id within 1 to 99 and reload the labels through Loaddata. The
 * favourite tap writes through DoaaBLL and swaps the favimg/favimg2 icon pair. Copy and share act
 * on the text currently in lbldo3aa. The background follows the app theme: it is set once in the
 * constructor, then by a handler attached in OnAppearing and detached in OnDisappearing.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Doaa.Models;
using Doaa.Base;

using Plugin.Clipboard;
using Plugin.Share.Abstractions;
using Plugin.Share;
using Doaa.Contracts.Services.General;

namespace Doaa.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Do3aDetails : ContentPage
    {
        /// <summary>
        /// Id of the record now on screen; swipes and the favourite tap both read it, so it is
        /// changed before Loaddata runs.
        /// </summary>
        private int doadid = 1;
        /// <summary>
        /// Kept in a field so OnDisappearing removes the exact delegate instance OnAppearing added;
        /// a newly written lambda would not match it.
        /// </summary>
        private EventHandler<AppThemeChangedEventArgs> themeChanged;
        public Do3aDetails(int id, bool fav = false)
        {
            InitializeComponent();
            
            this.doadid = id;
            this.Loaddata(id, fav);

            // Only Dark and Light change the background; any other theme value leaves the page as
            // the XAML set it.
            var _theme = Application.Current.RequestedTheme;
            if (_theme == OSAppTheme.Dark)
            {

                this.BackgroundImageSource = null;
                this.BackgroundColor = Color.Black;

            }

            if (_theme == OSAppTheme.Light)
            {

                this.BackgroundImageSource = ImageSource.FromResource("Doaa.Images.B14.png");
                this.BackgroundColor = Color.Transparent;

            }
        }
        private void OnfavTapped(object sender, EventArgs args)
        {

            DoaaBLL doaaBLL = new DoaaBLL();
            doaaBLL.SetFav(this.doadid);
            // The two icons act as one switch: exactly one is visible after Loaddata, and this
            // branch swaps them based on which is visible now.
            if (favimg.IsVisible)
            {
                favimg.IsVisible = false;
                favimg2.IsVisible = true;
            }
            else 
            {
                favimg2.IsVisible = false;
                favimg.IsVisible = true;
            }
           
        }
        private void Loaddata(int id, bool fav)
        {
            DoaaBLL doaaBLL = new DoaaBLL();

            Doaa.Models.Doaa _do3a = doaaBLL.GetDoaaDetails(id);
            // When no record comes back, the labels and icons keep whatever the previous record
            // put there.
            if (_do3a != null)
            {
                lbldo3aa.Text = _do3a.Description;
                lblma3ane.Text = _do3a.Explanation;
                
                // favimg2 stands for a favourite and favimg for a non-favourite, the same pairing
                // OnfavTapped flips.
                if (_do3a.Isfav)
                {
                    favimg2.IsVisible = true;
                    favimg.IsVisible = false;
                }
                else 
                {
                    favimg2.IsVisible = false;
                    favimg.IsVisible = true;
                }

            }
            

        }

        private void OnSwiped(object sender,SwipedEventArgs e)
        {
            // Up and Left advance while Down and Right go back, and the id stays within 1 to 99.
            // For example, at 99 an Up swipe does nothing, and at 5 a Right swipe loads 4.
            switch (e.Direction)
            {
                case SwipeDirection.Up:
                    {
                        if (doadid < 99)
                        {
                            doadid++;
                            Loaddata(doadid, false);
                        }
                    }
                    break;
                case SwipeDirection.Down:
                    {
                        if (doadid > 1)
                        {
                            doadid--;
                            Loaddata(doadid, false);
                        }

                    }
                    break;
                case SwipeDirection.Left:
                    {
                        if (doadid < 99)
                        {
                            doadid++;
                            Loaddata(doadid, false);
                        }
                             
                    }
                    break;
                case SwipeDirection.Right:
                    {
                        if (doadid > 1)
                        {
                            doadid--;
                            Loaddata(doadid, false);
                        }

                    }
                    break;
            }
        }

        private void OncopyTapped(object sender, EventArgs e)
        {
            try
            {
                CrossClipboard.Current.SetText(lbldo3aa.Text);
                // Reached only when SetText returns without throwing, so the confirmation follows
                // a completed copy.
                DependencyService.Get<IMessage>().ShortTime("تم النسخ بنجاح");
            }
            catch (Exception)
            {

            }
        }

        private async void OnshareTapped(object sender, EventArgs e)
        {
            try
            {
                // A failure here is shown as a short message.
                await CrossShare.Current.Share(new ShareMessage
                {
                    Text =lbldo3aa.Text,
                    Title = "من دعاء النبي"
                });

            }
            catch (Exception ex)
            {
                // Shows the exception's own message text to the user.
                DependencyService.Get<IMessage>().ShortTime(ex.Message);
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

           
            // The lambda captures this local and overwrites it on each theme change; every
            // OnAppearing builds a fresh handler over a fresh copy.
            var currentTheme = Application.Current.RequestedTheme;

            // The handler is removed in OnDisappearing, so a closed page no longer follows the theme.
            themeChanged = (s, a) =>
            {
                currentTheme = a.RequestedTheme;

                if (currentTheme == OSAppTheme.Dark)
                {

                    this.BackgroundImageSource = null;
                    this.BackgroundColor = Color.Black;

                }

                if (currentTheme == OSAppTheme.Light)
                {

                    this.BackgroundImageSource = ImageSource.FromResource("Doaa.Images.B14.png");
                    this.BackgroundColor = Color.Transparent;

                }
            };   
            Application.Current.RequestedThemeChanged += themeChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // If the page disappears before it has appeared, the field is still null and removing
            // it has no effect.
            Application.Current.RequestedThemeChanged -= themeChanged;
        }

    }
}
