/*
 * Shows surveys and records the user's login and account count.
 */
namespace MelvoVan.Fico.Services
{
  public interface ISurveyHelper
  {
    void ShowCurrentSurveys();

    void SetUserHasLoggedIn();

    void SetUserNumberOfAccounts(int numaccounts);
  }
}
