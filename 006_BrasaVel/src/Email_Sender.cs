/*
 * Opens the device's send flow for one email: an ActionSend intent carries a single recipient, a
 * subject and a body, and the given activity starts it.
 */
using Android.Content;

namespace BrasaVel {
    public class Email_Sender
    {
        public static void SendEmail(string Heading , string TextBody , string EmailAddress, Android.App.Activity activity)
        {
            Intent email = new Intent(Android.Content.Intent.ActionSend);
            email.PutExtra(Android.Content.Intent.ExtraEmail, new string[]{EmailAddress});
            email.PutExtra(Android.Content.Intent.ExtraSubject, Heading);
            email.PutExtra(Android.Content.Intent.ExtraText, TextBody);
            // The message/rfc822 type limits the chooser to apps that handle email.
            email.SetType("message/rfc822");
            activity.StartActivity(email);
        }
    }
}
