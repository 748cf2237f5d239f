using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Tests.Engine
{
    /// <summary>
    /// One MonoGame device for every drawing test, made without a display: SDL's offscreen
    /// driver with Mesa's software GL, and OpenAL's null driver (LAYOUT.md).
    /// </summary>
    public class OffscreenGame : IDisposable
    {
        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        public Game Game;
        public GraphicsDevice GraphicsDevice;
        public Texture2D WhitePixel;

        public OffscreenGame()
        {
            // The native environment, which SDL reads; values already set are kept.
            setenv("SDL_VIDEODRIVER", "offscreen", 0);
            setenv("ALSOFT_DRIVERS", "null", 0);
            Game = new Game();
            var graphics = new GraphicsDeviceManager(Game) { PreferredBackBufferWidth = 512, PreferredBackBufferHeight = 384 };
            ((IGraphicsDeviceManager)graphics).CreateDevice();
            GraphicsDevice = Game.GraphicsDevice;
            WhitePixel = new Texture2D(GraphicsDevice, 1, 1);
            WhitePixel.SetData(new[] { Color.White });
        }

        /// <summary>
        /// Draws into a render target of the reference screen's size and reads its pixels back.
        /// </summary>
        public Color[] Render(Action<SpriteBatch> draw)
        {
            using (var target = new RenderTarget2D(GraphicsDevice, 1024, 768))
            using (var spritebatch = new SpriteBatch(GraphicsDevice))
            {
                GraphicsDevice.SetRenderTarget(target);
                GraphicsDevice.Clear(Color.Black);
                spritebatch.Begin();
                draw(spritebatch);
                spritebatch.End();
                GraphicsDevice.SetRenderTarget(null);
                Color[] pixels = new Color[1024 * 768];
                target.GetData(pixels);
                return pixels;
            }
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    /// <summary>
    /// Runs alone, after the parallel collections: its tests also drive parts (TRC_Main, the
    /// social overlay with the stand-in server) whose statics other collections use.
    /// </summary>
    [CollectionDefinition("Offscreen drawing", DisableParallelization = true)]
    public class OffscreenDrawingCollection : ICollectionFixture<OffscreenGame>
    {
    }
}
