/*
 * Code-behind for the About page; it only loads its markup layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GuessTheAnime.Views
{
    public partial class About : ContentPage
    {
        public About()
        {
            InitializeComponent();
        }
    }
}
