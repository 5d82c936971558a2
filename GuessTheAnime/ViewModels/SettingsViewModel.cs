/*
 * Declares no members and only inherits property-change notification.
 */
namespace GuessTheAnime.ViewModels
{
    public class SettingsViewModel: BaseViewModel
    {
    }
}
