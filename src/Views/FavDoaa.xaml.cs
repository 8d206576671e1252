/*
 * Shows the favourite entries from DoaaBLL in a Syncfusion list, filters them by search text and
 * opens a details page for a tapped entry. The constructor loads the list and sets the background
 * for the current theme; OnAppearing then follows later theme switches with the same Dark/Light
 * rules, so the two blocks must stay in sync. The back button asks for confirmation before closing
 * the app.
 */
using Doaa.Models;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Syncfusion.ListView.XForms;
using Doaa.Contracts.Services.General;
using Doaa.Base;
using Doaa.Helpers;

namespace Doaa.Views
{
	public partial class FavDoaa : ContentPage, ISearchPage
	{
		bool exittconf;
		EventHandler<AppThemeChangedEventArgs> themeChanged;
		public FavDoaa()
		{
			InitializeComponent();

			LoadData();
         


            var theme = Xamarin.Forms.Application.Current.RequestedTheme;





            // Dark drops the image for solid black and Light uses the embedded image over a
            // transparent colour; any other theme value leaves the XAML defaults as they are.
            if (theme == Xamarin.Forms.OSAppTheme.Dark)
            {

                this.BackgroundImageSource = null;
                this.BackgroundColor = Color.Black;
            }
            if (theme == Xamarin.Forms.OSAppTheme.Light)
            {

                this.BackgroundImageSource = ImageSource.FromResource("Doaa.Images.B14.png");
                this.BackgroundColor = Color.Transparent;
            }


            SearchBarTextChanged += HandleSearchBarTextChanged;

        }

		public event EventHandler<string> SearchBarTextChanged;
		void LoadData()
		{
			// Binding to the page itself makes bindings resolve against its own members, such as
			// CourseTapCommand.
			this.BindingContext = this;
            LoadData(true);
		
        }

		/// <summary>
		/// IsBusy is cleared on both success and failure; on failure the list keeps its previous
		/// ItemsSource and the exception message goes through the IMessage service.
		/// </summary>
		async void LoadData(bool ShowLoading)
		{
			if (ShowLoading)
			{

                IsBusy = true;
                    
			}

            DoaaBLL doaaManager = new DoaaBLL();
			try
			{
				DoaaList.ItemsSource = doaaManager.getFavData();
				IsBusy = false;
			}
			catch (Exception ex)
			{
				IsBusy = false;
				DependencyService.Get<IMessage>().ShortTime(ex.Message);
			}

		}


		Command courseTapCommand;

		/// <summary>
		/// Created lazily on first read and then reused.
		/// </summary>
		public Command CourseTapCommand => courseTapCommand ?? (courseTapCommand = new Command(OnCourseTapped));

		void OnCourseTapped(object obj)
		{

			// The command parameter must be Syncfusion's ItemTappedEventArgs; any other type
			// throws here.
			var item = (Models.Doaa)((Syncfusion.ListView.XForms.ItemTappedEventArgs)obj).ItemData;

			if (item != null)
			{
				Navigation.PushAsync(new Do3aDetails(item.NO,false));
				this.DoaaList.SelectedItem = null; // to clear the item selection after value set
			}

		}


		public void OnSearchBarTextChanged(string text)
		{

			// Non-empty text replaces the list with matching favourites; null or empty text
			// reloads the full favourites list.
			if (!string.IsNullOrEmpty(text))
			{
				DoaaBLL doaaManager = new DoaaBLL();

				DoaaList.ItemsSource = doaaManager.SearchFavDoaa(text);

            }
            else
            {
				LoadData(true);
            }

		}




		private void HandleSearchBarTextChanged(object sender, string searchBarText)
		{

		}

		/// <summary>
		/// Returning true marks the back press as handled, so the page is not popped. ChckExit is
		/// async void and returns at its first await, so the returned value is the one set just
		/// above, not the user's answer.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
           
          
            exittconf = true;
			ChckExit();

            return exittconf;
		}

		private async void ChckExit()
		{
            // Only the accept button yields true and closes the app; the other button leaves the
            // page open.
            if (await DisplayAlert("", "هل تود الخروج من التطبيق", "نعم", "لا"))
            {

                exittconf = true;
                    DependencyService.Get<ICloseApp>().CloseApp();




            }
        }



        protected override async void OnAppearing()
        {



      base.OnAppearing();



            // The handler of an earlier appearance is replaced, so each theme change runs this
            // body once.
            if (themeChanged != null)
                Application.Current.RequestedThemeChanged -= themeChanged;
            themeChanged = (s, a) =>

            {

                if (a.RequestedTheme == OSAppTheme.Dark)
                {
                    this.BackgroundImageSource = null;
                    this.BackgroundColor = Color.Black;
                }

                if (a.RequestedTheme == OSAppTheme.Light)
                {

                    this.BackgroundImageSource =ImageSource.FromResource("Doaa.Images.B14.png"); 
                    this.BackgroundColor = Color.Transparent;

                   

                }


            };
            Application.Current.RequestedThemeChanged += themeChanged;









        }
	}
}
