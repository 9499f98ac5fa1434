using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// The splash as Program.Main drives it: shown, then dismissed by clicks once it may close.
    /// </summary>
    public class SplashTests
    {
        static void ClickOn(Splash splash)
        {
            // OnMouseClick is protected, so it is called through reflection to raise a click
            // without a real mouse.
            OnUi(splash, () => typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(splash, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) }));
        }

        [Fact]
        public void SplashClosesAfterAClickAlsoWithoutFadeOrWhenClickedTwice()
        {
            Splash fading = new Splash();
            fading.Start();
            WaitFor(() => OnUi(fading, () => fading.Opacity) >= 1.0, "the fade-in");
            fading.AllowClose = true;
            ClickOn(fading);
            // The second click lands while the first close may be under way, and it must not stop
            // the splash closing.
            Thread.Sleep(150);
            ClickOn(fading);
            // Wait runs on a task so that a splash that never closes fails after 10 seconds
            // instead of hanging.
            Assert.True(Task.Run(() => fading.Wait()).Wait(10000), "The twice clicked splash did not close");

            Splash plain = new Splash();
            plain.Fade = false;
            plain.Start();
            // Without fade, opacity is full as soon as Start returns.
            Assert.Equal(1.0, OnUi(plain, () => plain.Opacity));
            plain.AllowClose = true;
            ClickOn(plain);
            Assert.True(Task.Run(() => plain.Wait()).Wait(10000), "The splash without fade did not close");
        }
    }
}
