using System;
using System.Linq;
using BrasaVel.ScreenGrab;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.IO;
using Microsoft.Xna.Framework.Media;
#if !__ANDROID__
	//windows only

#else
using Android.Content;

#endif

namespace BrasaVel.Share
{
#if !__ANDROID__
	//windows only

#else

	public class GenericShareAndroid
    {
        Intent SendableIntent()
        {
            Intent intent = new Intent();
            return intent.SetAction(Intent.ActionSend);//run this from he system code to allow any OS sharing dialog
        }

        Intent TextIntent()
        {
            return SendableIntent().SetType("text/plain");
        }

        private void DoTheShare(Intent intent)
        {
            // add chooser to the intent, without this, the intent must be tied
            // to the receiving application
            Intent title = Intent.CreateChooser(intent, "Share via...");

            // the new activity must be created in a new task
            title.AddFlags(ActivityFlags.NewTask);

            // launch the intent with the system context, which will handle the
            // task id
            Android.App.Application.Context.StartActivity(title);
        }

        public void ShareText()
        {
            DoTheShare(TextIntent());
        }
        public void ShareURL(string url)
        {
            DoTheShare(TextIntent().PutExtra(Intent.ExtraText, url));
        }
        public void ShareImage(string directory, string img)
        {
            Java.IO.File file = new Java.IO.File(directory, img); 

            Intent intent = SendableIntent().SetType("image/*");
            intent.PutExtra(Intent.ExtraStream, Android.Net.Uri.FromFile(file));

            DoTheShare(intent);
        }
    }				
#endif

	public class Sharemanager
    {
        public static ShareState sharestate = ShareState.None;
        static string ShareName = "TEMP_SHARE";
        AndroidImageShare androidimageshare;
        private ShareTarget sharetarget;
        public Sharemanager()
        {
            androidimageshare = new AndroidImageShare();
        }

		
        void ShareSpecificScreenshotFromAlbum(string FileIdentifier)
        {
            throw new Exception("Get specific Screenshot for ANDROID not done yet!");
        }

        public bool takeScreenShotNowAndShare(ShareTarget _sharetarget)
        {
            sharetarget = _sharetarget;
            if (sharestate == ShareState.None)
            {
                sharestate = ShareState.WaitingToDoSCreenShotGrab;
                return true;
            }
            else
                return false;
        }

        public void UpdateShareManager(ScreenShotManager screenshotmanager)
        {
            
            if (sharestate != ShareState.None)//we are doing a Screenshot and need to process it
            {
                switch (sharestate)
                {
                    case (ShareState.WaitingToDoSCreenShotGrab):
                        sharestate = ShareState.WaitingForScreenShotToCompleteBeforeShare;
                        screenshotmanager.TakeScreenShot(ShareName,false);
                        break;
                    case (ShareState.WaitingForScreenShotToCompleteBeforeShare):
                        bool FoundThisShot;
                        Texture2D shot = screenshotmanager.GetScreenShot(out FoundThisShot, ShareName, true);
                        if (FoundThisShot)
                        {
                            new WindowsImageShare().ShareImage(shot);
                            sharestate = ShareState.None;
                        }
                        break;
                }
            }
        }
    }
}
