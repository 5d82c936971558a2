/*
 * Builds the app's root, a navigation stack that starts at StartPage.
 */
using GuessTheAnime.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GuessTheAnime
{
	public partial class App : Application
	{
		public App ()
		{
			InitializeComponent ();

			MainPage = new NavigationPage(new StartPage());
		}
	}
}
