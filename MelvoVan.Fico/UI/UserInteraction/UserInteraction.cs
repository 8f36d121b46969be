/*
 * Shows Android alert dialogs on the current activity and exposes them as awaitable tasks. Alert
 * builds the dialog on the main thread and gives one DialogActionsListener the same done callback
 * for the positive button and for dismissal. DisplayAlert, DisplayError and DisplayWarning call
 * Alert with cancelable set to false and complete a TaskCompletionSource from done. The error and
 * warning variants also pass an icon.
 */
using Android.App;
using Plugin.CurrentActivity;
using System.Threading.Tasks;
using Xamarin.Forms;
using MelvoVan.Core.UI.UserInteraction;

namespace MelvoVan.Fico.UI.UserInteraction
{
    public class UserInteraction : IUserInteraction
    {
        /// <summary>
        /// Shows nothing when there is no app context; done is then called at once, so callers
        /// awaiting it go on.
        /// </summary>
        public void Alert(string message, System.Action done = null, string title = "", string okButton = "OK", MelvoVan.Core.UI.UserInteraction.DisplayIcon icon = MelvoVan.Core.UI.UserInteraction.DisplayIcon.None, bool cancelable = true)
        {
            bool onCurrentContext = CrossCurrentActivity.Current.AppContext != null;

            if (!onCurrentContext)
            {
                done?.Invoke();
                return;
            }

            // Posted to the main thread, so Alert returns before the dialog appears, and done runs
            // later from the listener.
            Device.BeginInvokeOnMainThread(() =>
            {
                var actionsListener = new DialogActionsListener();
                actionsListener.OnDismiss = done;
                // Pressing the button also dismisses the dialog. The listener clears its actions
                // after the first one runs, so done, and the SetResult inside it, runs only once.
                actionsListener.OnPositiveButton = done;

                var alert = new AlertDialog.Builder(CrossCurrentActivity.Current.Activity)
                    .SetMessage(message)
                    .SetTitle(title)
                    .SetPositiveButton(okButton, actionsListener)
                    .SetOnDismissListener(actionsListener);

                if (icon != MelvoVan.Core.UI.UserInteraction.DisplayIcon.None)
                    alert.SetIcon(GetIconId(icon));

                // With cancelable set to false, the back key no longer closes the dialog.
                if (!cancelable)
                    alert.SetCancelable(false);

                alert.Show();
            });
        }

        public Task DisplayAlert(string title, string message, string buttonLabel = "OK", MelvoVan.Core.UI.UserInteraction.DisplayIcon icon = MelvoVan.Core.UI.UserInteraction.DisplayIcon.None)
        {
            var tcs = new TaskCompletionSource<object>();

            // The task completes when done runs. With no app context, Alert calls done at once and
            // the task is returned already complete.
            Alert(message, () => { tcs.SetResult(null); }, title, buttonLabel, icon, cancelable: false);

            return tcs.Task;
        }

        public Task DisplayError(string message, string title = "", string buttonLabel = "OK")
        {
            var tcs = new TaskCompletionSource<object>();

            Alert(message, () => { tcs.SetResult(null); }, title, buttonLabel, MelvoVan.Core.UI.UserInteraction.DisplayIcon.Error, cancelable: false);

            return tcs.Task;
        }

        public Task DisplayWarning(string message, string title = "", string buttonLabel = "OK")
        {
            var tcs = new TaskCompletionSource<object>();

            Alert(message, () => { tcs.SetResult(null); }, title, buttonLabel, MelvoVan.Core.UI.UserInteraction.DisplayIcon.Warning, cancelable: false);

            return tcs.Task;
        }

        private int GetIconId(MelvoVan.Core.UI.UserInteraction.DisplayIcon iconId)
        {
            switch (iconId)
            {
                case MelvoVan.Core.UI.UserInteraction.DisplayIcon.Error:
                    return Resource.Drawable.ic_info;
                case MelvoVan.Core.UI.UserInteraction.DisplayIcon.Warning:
                    return Resource.Drawable.ic_warning;
            }

            // Values without a case, including None, give -1; Alert skips this call for None.
            return -1;
        }
    }
}
