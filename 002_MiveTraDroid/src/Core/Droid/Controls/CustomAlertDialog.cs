using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;

namespace MiveTra.Droid.Core.Droid.Controls
{
    public class CustomAlertDialog
    {
        protected Dialog Dialog;

        protected AlertDialog.Builder Alert;

        /// <summary>
        /// The dialog is shown as soon as it is constructed; a null handler becomes a no-op so a
        /// tap simply closes the dialog. Closing it with Back or a tap outside runs cancelHandler.
        /// </summary>
        public CustomAlertDialog(Activity activity, string title, string message, bool withCancel = true, EventHandler<DialogClickEventArgs> okHandler = null, EventHandler<DialogClickEventArgs> cancelHandler = null, string okTitle = null, string cancelTitle = null)
        {
            Alert = new AlertDialog.Builder(activity);
            Alert.SetTitle(title);
            Alert.SetMessage(message);
            Alert.SetPositiveButton(okTitle ?? "OK", okHandler ?? delegate { });
            if (withCancel)
                Alert.SetNegativeButton(cancelTitle ?? "Cancel", cancelHandler ?? delegate { });

            Dialog = Alert.Create();
            Dialog.CancelEvent += (sender, args) => cancelHandler?.Invoke(sender, new DialogClickEventArgs((int)DialogButtonType.Negative));
            Dialog.Show();
        }

        public void ShowDialog()
        {
            // Calling this right after the constructor shows a dialog that is already visible.
            Dialog.Show();
        }

        public void DismissDialog()
        {
            Dialog.Dismiss();
        }
    }
}
