/*
 * Drives Led2008's screen power, brightness, clock and realtime calls and its ini reloading, then
 * checks the lines each card wrote to the report that StandInTest.Report filters by prefix. Calls
 * on unconfigured card 5 raise LedException, and so do realtime calls made before RealtimeConnect.
 * User_AdjustTime instead answers false.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace JALMENO.LED.Tests
{
    /// <summary>
    /// Screen control, realtime control and the card configuration.
    /// </summary>
    public class Led2008ControlTests : StandInTest
    {
        [Fact]
        public void ScreenPowerBrightnessAndClock_ReachTheCard()
        {
            Assert.True(Led2008.CloseScreen(1));
            Assert.True(Led2008.OpenScreen(1));
            Assert.True(Led2008.SetScreenLight(1, 7));
            Assert.True(Led2008.User_AdjustTime(1));

            var events = Report("card 1:");
            Assert.Equal(new[] { "card 1: screen off", "card 1: screen on", "card 1: brightness 7" }, new[] { events[0], events[1], events[2] });
            // Only the date is compared, since the clock line also carries the time of the call.
            Assert.StartsWith("card 1: clock set to " + DateTime.Now.ToString("yyyy-MM-dd"), events[3]);
        }

        [Fact]
        public void Realtime_SendsTextAndPicturesWhileConnected()
        {
            string strBmpFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp");
            new Bitmap(8, 8).Save(strBmpFile);
            User_FontSet FontInfo = new User_FontSet { strFontName = "黑体", iFontSize = 20, bFontUnderline = true, colorFont = Led2008.g_iRed };
            Bitmap bmp = new Bitmap(32, 16);
            // GetHbitmap makes a GDI handle owned by the caller, which DeleteObject frees once the
            // card has taken the image.
            IntPtr hBitmap = bmp.GetHbitmap();

            Assert.True(Led2008.RealtimeConnect(2));
            // Without a font, the report shows the defaults 宋体 12 and color 0xFFFF. With FontInfo,
            // its name, size, underline and color appear, and its unset fields stay 0.
            Assert.True(Led2008.RealtimeSendText(2, "甲", 0, 0, 64, 16));
            Assert.True(Led2008.RealtimeSendText(2, "乙", 0, 16, 64, 16, FontInfo));
            Assert.True(Led2008.User_RealtimeSendData(2, 64, 0, 32, 16, hBitmap));
            Assert.True(Led2008.User_RealtimeSendBmpData(2, 96, 0, 8, 8, strBmpFile));
            Assert.True(Led2008.RealtimeScreenClear(2));
            Assert.True(Led2008.RealtimeDisConnect(2));
            Led2008.DeleteObject(hBitmap);

            Assert.Equal(new[] {
                "card 2: realtime connected",
                "card 2: realtime text at 0,0 64x16 font 宋体 12 bold 0 italic 0 underline 0 color 0xFFFF align 0 valign 0 rowspace 0 \"甲\"",
                "card 2: realtime text at 0,16 64x16 font 黑体 20 bold 0 italic 0 underline 1 color 0xFF align 0 valign 0 rowspace 0 \"乙\"",
                "card 2: realtime image 32x16 at 64,0 32x16",
                "card 2: realtime file " + strBmpFile + " at 96,0 8x8",
                "card 2: realtime clear",
                "card 2: realtime disconnected" }, Report("card 2:"));
            File.Delete(strBmpFile);
        }

        [Fact]
        public void ReloadIniFile_SwitchesTheConfiguredCards()
        {
            string strIniFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            // The file has only a [Card3] section, so after loading it card 3 opens and card 1
            // throws.
            File.WriteAllText(strIniFile, "[Card3]\n");

            Led2008.ReloadIniFile(strIniFile);

            Assert.True(Led2008.OpenScreen(3));
            Assert.Throws<LedException>(() => Led2008.OpenScreen(1));

            // a blank path reads EQ2008_Dll_Set.ini in the working directory again
            Led2008.ReloadIniFile(" ");

            Assert.True(Led2008.OpenScreen(1));
            // Index 2 is the third ini line: the constructor's reload, then this test's file, then
            // the blank-path reload back to the two-card file.
            Assert.Equal("ini EQ2008_Dll_Set.ini: 2 card(s)", Report("ini ")[2]);
            File.Delete(strIniFile);
        }

        [Fact]
        public void Calls_ThrowLedExceptionWithoutConnectionOrCard()
        {
            // Card 1 is configured, but no realtime connection is open for it in this test.
            Assert.Throws<LedException>(() => Led2008.RealtimeSendText(1, "甲", 0, 0, 64, 16));
            Assert.Throws<LedException>(() => Led2008.RealtimeScreenClear(1));
            Assert.Throws<LedException>(() => Led2008.RealtimeDisConnect(1));
            Assert.Throws<LedException>(() => Led2008.RealtimeConnect(5));
            Assert.Throws<LedException>(() => Led2008.CloseScreen(5));
            Assert.Throws<LedException>(() => Led2008.SetScreenLight(5, 7));
            // Unlike the other calls, a failed clock set returns false instead of throwing.
            Assert.False(Led2008.User_AdjustTime(5));
        }
    }
}
