/*
 * Adapts an Android dialog's dismiss and button-click callbacks to three settable actions. A
 * callback whose action is null does nothing. A callback whose action is set invokes it and then
 * clears all three, so after one action has run the listener stays silent until actions are
 * assigned again. This keeps a button press, which Android follows with a dismiss, from running
 * two actions.
 */
using System;
using Android.Content;
using Java.Lang;

namespace MelvoVan.Fico.UI.UserInteraction
{
    internal class DialogActionsListener : Java.Lang.Object, IDialogInterfaceOnDismissListener, IDialogInterfaceOnClickListener
    {
        public Action OnDismiss { get; set; }

        public Action OnNegativeButton { get; set; }

        public Action OnPositiveButton { get; set; }

        void IDialogInterfaceOnDismissListener.OnDismiss(IDialogInterface dialog)
        {
            if (OnDismiss != null)
            {
                OnDismiss.Invoke();
                DisableAllActions();
            }
        }

        void IDialogInterfaceOnClickListener.OnClick(IDialogInterface dialog, int which)
        {
            // The which value is cast to DialogButtonType; any other value, such as a neutral
            // button, is ignored.
            switch ((DialogButtonType)which)
            {
                case DialogButtonType.Negative:
                    ReactionOnNegativeButton();
                    break;
                case DialogButtonType.Positive:
                    ReactionOnPositiveButton();
                    break;
            }
        }

        private void DisableAllActions()
        {
            OnNegativeButton = null;
            OnPositiveButton = null;
            OnDismiss = null;
        }

        private void ReactionOnPositiveButton()
        {
            if (OnPositiveButton != null)
            {
                OnPositiveButton.Invoke();
                DisableAllActions();
            }
        }

        private void ReactionOnNegativeButton()
        {
            if (OnNegativeButton != null)
            {
                OnNegativeButton.Invoke();
                DisableAllActions();
            }
        }
    }
}
