using System;
using System.Windows.Forms;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// The program's window, created behind the licence as Program.Main would after a valid one.
    /// </summary>
    public class Form1Tests
    {
        const int GWL_EXSTYLE = -20;
        const int WS_EX_TRANSPARENT = 0x20;

        [Fact]
        public void LoadsWithDefaultDataAndKeepsBuyNow()
        {
            RunForm(form =>
            {
                Assert.NotNull(MenuItem(form, "Buy Now..."));
                Assert.True(OnUi(form, () => form.Visible));
            });
        }

        [Fact]
        public void CtrlShiftFlipsClickThroughWhileHeld()
        {
            RunForm(form =>
            {
                Func<bool> fTransparent = () => (GetWindowLong(OnUi(form, () => form.Handle), GWL_EXSTYLE) & WS_EX_TRANSPARENT) != 0;
                Assert.False(fTransparent());

                OnUi(form, () => { StubKeyEvent((int)Keys.ControlKey, 1); StubKeyEvent((int)Keys.ShiftKey, 1); });
                Assert.True(fTransparent());

                OnUi(form, () => StubKeyEvent((int)Keys.ShiftKey, 0));
                Assert.True(fTransparent());
                OnUi(form, () => StubKeyEvent((int)Keys.ControlKey, 0));
                Assert.False(fTransparent());
            });
        }
    }
}
