/*
 * Wraps CustomAlertDialog in a task that completes with the label of the chosen button: the OK
 * text for the positive button, and the cancel text for the negative button, Back or a tap
 * outside. Null or empty labels fall back to "OK" and "Cancel" before they are passed down, so the
 * returned string matches what was shown.
 */
using MiveTra.Droid.Core.Droid.Controls;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace MiveTra.Droid.Core.Droid.Helpers
{
    public static class AlertHelper
    {
        public static Task<string> ShowDialogAsync(FormsAppCompatActivity parent, string title, string message, bool withCancel = true, string okTitle = null, string cancelTitle = null)
        {
            var tcs = new TaskCompletionSource<string>();

            if (!(parent is AndroidX.AppCompat.App.AppCompatActivity activity))
                throw new System.InvalidOperationException("'parent' must derive from AppCompatActivity.");

            string ok = string.IsNullOrEmpty(okTitle) ? "OK" : okTitle;
            string cancel = string.IsNullOrEmpty(cancelTitle) ? "Cancel" : cancelTitle;

            new CustomAlertDialog(activity, title, message, withCancel, (sender, args) =>
            {
                // TrySetResult keeps a second callback from throwing once the task has a result.
                tcs.TrySetResult(ok);
            },
            (sender, args) =>
            {
                tcs.TrySetResult(cancel);
            }, ok, cancel).ShowDialog();

            // Dismissing the dialog with Back or a tap outside completes this task as cancel.
            return tcs.Task;
        }
    }
}
