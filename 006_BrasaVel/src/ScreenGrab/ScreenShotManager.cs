/*
 * Runs a small state machine that captures the screen across frames and keeps captures by name.
 * TakeScreenShot only records the request and moves the shared static state from None to
 * TakingShot; any further request is refused until the cycle ends. After the next base draw, one
 * of two update overloads captures the screen and sets ShotTaken. One overload writes the Android
 * window to a JPEG file; the other copies the graphics device's back buffer into the named store.
 * The update after that returns the state to None, so a new shot can then be requested. Lookups go
 * to the ScreenShotPack by name.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using System.IO;
using Android.Graphics;


namespace BrasaVel.ScreenGrab
{
    
    public class ScreenShotManager
    {
        /// <summary>
        /// Static, so the capture cycle is shared by every manager instance.
        /// </summary>
        static internal ScreenShotState screenshotstatus;
        string NextShotName;
        bool NextScreenShotWillSave;
        ScreenGrabAndroid screenGrabAndroid;
      
        public ScreenShotManager()
        {
            screenshotpack = new ScreenShotPack();
            screenGrabAndroid = new ScreenGrabAndroid();

        }
        public bool ImageSaved = false;
       
        ScreenShotPack screenshotpack;
        public bool TakeScreenShot(string ReferenceName, bool SaveToDisc = false)
        {
            // Returns false without changing anything while a shot is being taken or has just been
            // taken.
            if (screenshotstatus != ScreenShotState.None)
            {
                return false;
            }
            NextShotName = ReferenceName;
            NextScreenShotWillSave = SaveToDisc;
            screenshotstatus = ScreenShotState.TakingShot;
            return true; 
        }
       


        public void UpdatescreenshotstatusAfterBaseDraw(Android.App.Activity activity)
        {
            if (screenshotstatus != ScreenShotState.None)
            {

                // ShotTaken lasts for one update, so the frame after the capture ends the cycle.
                if (screenshotstatus == ScreenShotState.ShotTaken)
                {
                    screenshotstatus = ScreenShotState.None;
                    return;
                }

                if (screenshotstatus == ScreenShotState.TakingShot)
                {
                    // Without an activity the request is dropped and the state goes straight back
                    // to None.
                    if (activity == null)
                    {                        
                        screenshotstatus = ScreenShotState.None;
                        return;
                    }

                    //Setup variables
                    Android.Views.View currentView = activity.Window.DecorView;
                    // The drawing cache is enabled only around the copy of the window's decor view
                    // into a new bitmap.
                    currentView.DrawingCacheEnabled = true;
                    Android.Graphics.Bitmap cachedBitmap = Android.Graphics.Bitmap.CreateBitmap(currentView.GetDrawingCache(true));
                    currentView.DrawingCacheEnabled = false;
                    string baseDir = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).ToString();                    
                   


                    try
                    {
                        //Write to Temporary file
                        Java.IO.File screenShotFile = new Java.IO.File(baseDir, "screenshot.jpg");
                        screenShotFile.CreateNewFile();
                        Java.IO.FileOutputStream ostream = new Java.IO.FileOutputStream(screenShotFile);
                        MemoryStream stream = new MemoryStream();
                        cachedBitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                        ostream.Write(stream.ToArray());
                        ostream.Flush();
                        ostream.Close();
                    }
                    catch (Exception ex)
                    {
                        // Write failures are only logged, and the state still moves to ShotTaken.
                        System.Console.WriteLine(ex.StackTrace);
                    }
                    screenshotstatus = ScreenShotState.ShotTaken;
                }
            }
        }
        
        /// <summary>
        /// Reads the back buffer just drawn into a texture kept under the shot's name, and writes it
        /// as a JPEG to the public Pictures folder when the shot was asked to be saved. The file name
        /// uses TickCount so successive calls do not collide.
        /// </summary>
        public void UpdatescreenshotstatusAfterBaseDraw(GraphicsDevice gfxdevice)
        {
            if (screenshotstatus != ScreenShotState.None)
            {

                if (screenshotstatus == ScreenShotState.ShotTaken)
                {
                    screenshotstatus = ScreenShotState.None;
                    return;
                }

                if (screenshotstatus == ScreenShotState.TakingShot)
                {
                    //Setup variables
                    
                    string baseDir =  Android.OS.Environment.GetExternalStoragePublicDirectory( Android.OS.Environment.DirectoryPictures).ToString();
                    String fileName= "Screenshot_"+System.Environment.TickCount.ToString();
                    
                    // The back buffer size sets the pixel array size; for example, a 1280x720
                    // buffer needs 921,600 Color values.
                    int width = gfxdevice.PresentationParameters.BackBufferWidth;
                    int height = gfxdevice.PresentationParameters.BackBufferHeight;
                    Microsoft.Xna.Framework.Color[] pixels = new Microsoft.Xna.Framework.Color[width * height];
                    gfxdevice.GetBackBufferData(pixels);
                    Texture2D screenshot = new Texture2D(gfxdevice, width, height);
                    screenshot.SetData(pixels);
                    // Stored before the optional file write, so the named texture is kept even if
                    // saving throws.
                    screenshotpack.AddNewScreenShot(screenshot, NextShotName, NextScreenShotWillSave);
                    if (NextScreenShotWillSave)
                    {
                        using (var fileStream = new System.IO.FileStream(baseDir + "/" + fileName + ".jpg", FileMode.Create, FileAccess.ReadWrite))
                        {
                            screenshot.SaveAsJpeg(fileStream, width, height);
                        }
                    }
                    screenshotstatus = ScreenShotState.ShotTaken;
                }
            }
        }


        public bool HasThisShot(string ReferenceName)
        {
            return screenshotpack.HasThisShot(ReferenceName);
        }

        public Texture2D GetScreenShot(out bool FoundThisShot, string RefereneceName, bool DeleteAfterRetrieval = false)
        {
            // FoundThisShot distinguishes a missing shot; with DeleteAfterRetrieval the pack drops
            // its entry, but the texture is not disposed here.
            return screenshotpack.GetSCreenShot(out FoundThisShot, RefereneceName, DeleteAfterRetrieval);
        }

        public byte[] ConvertImageToByteArray()
        {
            byte[] bytes = new byte[0];
            throw new Exception("Android Method Not Done!");

        }

    }
}
