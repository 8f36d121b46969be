/*
 * Sends survey and user-attribute calls to the Instabug SDK, which may use these attributes to
 * decide which surveys a user sees.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using MelvoVan.Fico.Helpers;
using Com.Instabug.Survey;

namespace MelvoVan.Fico.Services
{
  public class SurveyHelper: ISurveyHelper
  {
    private static ISettings AppSettings => CrossSettings.Current;

    /// <summary>
    /// Instabug shows a survey only when one is currently available for this user.
    /// </summary>
    public void ShowCurrentSurveys()
    {
      Surveys.ShowSurveyIfAvailable();
    }

    public void SetUserHasLoggedIn()
    {
      // The key comes first in SetUserAttribute; this sets "coupling_older_than_14_days" to
      // "true".
      Com.Instabug.Library.Instabug.SetUserAttribute("coupling_older_than_14_days", "true");
    }

    /// <summary>
    /// Formats the count as a plain decimal string, so 3 is stored as "3".
    /// </summary>
    public void SetUserNumberOfAccounts(int numaccounts)
    {
      Com.Instabug.Library.Instabug.SetUserAttribute("number_of_accounts_sent_to_fico", string.Format("{0}" , numaccounts));
    }
  }
}
