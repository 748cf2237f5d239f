using System;
using System.IO;
using System.Diagnostics;
using Microsoft.Xna.Framework.Graphics;

namespace BrasaVel.Share
{
    class WindowsImageShare
    {
        public WindowsImageShare()
        {

        }
        /// <summary>
        /// This writes the texture to the user's Pictures folder as a timestamped PNG, then selects
        /// it in Explorer on Windows (elsewhere it logs where the file is). The texture is disposed
        /// here, so callers must not use it afterwards.
        /// </summary>
        public void ShareImage(Texture2D image)
        {
			
			if (image == null)
                return;

            string currentDirectory = Directory.GetCurrentDirectory();
            // The working directory is process-wide and is changed here. It is restored only at
            // the end, so an exception in between leaves it changed.
            Directory.SetCurrentDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures, System.Environment.SpecialFolderOption.Create));
            // The name has one-second resolution, so two shares within the same second map to the
            // same file name.
            string TimeStamp = DateTime.Now.ToString("yyyyMMdd-HHmm-ss");
            string currentFileName = "Screenshot-" + TimeStamp + ".png";
            Stream stream = File.Create(currentFileName);
			
            // Save manually in a portable fashion (not tied to any hardware)
            image.SaveAsPng(stream, image.Width, image.Height);
            stream.Dispose();
            image.Dispose();

            // show the picture in their file manager
            if (OperatingSystem.IsWindows())
                Process.Start("explorer.exe", "/select, " + Directory.GetCurrentDirectory() + "\\" + currentFileName);
            else
                Console.WriteLine("Screenshot saved to " + Path.Combine(Directory.GetCurrentDirectory(), currentFileName));

            Directory.SetCurrentDirectory(currentDirectory);
        }
    }
}
