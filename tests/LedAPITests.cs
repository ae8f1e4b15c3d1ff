/*
 * Feeds rows to LedAPI.UpdateLEDScreen and reads back the program, area and send lines each card
 * reported. The cases cover replacing a screen, placing text areas and digit strips, and frame,
 * motion and font choices. They also cover content parsing, a failing card among working ones, a
 * missing LED_Numbers folder and empty input.
 */
using JALMENO.LED.Models;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace JALMENO.LED.Tests
{
    /// <summary>
    /// LedAPI.UpdateLEDScreen, read back from what the stand-in's cards received.
    /// </summary>
    public class LedAPITests : StandInTest
    {
        private static LedScreenInfo Row(int iCardNo, string strContent)
        {
            return new LedScreenInfo { CardNo = iCardNo, Content = strContent, Left = 0, Top = 0, Width = 64, Height = 16, IsMove = true };
        }

        [Fact]
        public void UpdateLEDScreen_ReplacesTheScreenWithOneProgramOfTheRows()
        {
            List<LedScreenInfo> ledList = new List<LedScreenInfo> { Row(1, "旧内容") };
            LedAPI.UpdateLEDScreen(ledList);
            ledList = new List<LedScreenInfo> { Row(1, "第一行"), Row(1, "第二行") };

            var errors = LedAPI.UpdateLEDScreen(ledList);

            Assert.Empty(errors);
            // Each UpdateLEDScreen call turns the screen on, and each sends one program holding
            // all rows of the card.
            Assert.Equal(2, Report("card 1: screen on").Length);
            Assert.Equal("card 1: send 1 program(s)", Report("card 1: send")[1]);
            var areas = Report("card 1: program 0 area");
            // The report keeps both sends, so areas[0] is the first call's row and the next two
            // are the new rows.
            Assert.Equal(3, areas.Length);
            Assert.EndsWith("\"第一行\"", areas[1]);
            Assert.EndsWith("\"第二行\"", areas[2]);
        }

        [Fact]
        public void UpdateLEDScreen_PlacesTextAreasAndDigitStrips()
        {
            var horizontal = Row(1, "横");
            horizontal.Left = 8; horizontal.Top = 4;
            var horizontalDigits = Row(1, "横");
            horizontalDigits.Left = 8; horizontalDigits.Top = 20; horizontalDigits.LedNoContent = "123456";
            var vertical = Row(1, "竖");
            vertical.Left = 2; vertical.Top = 100; vertical.Width = 48; vertical.IsVertical = true;
            var verticalDigits = Row(1, "竖");
            verticalDigits.Left = 2; verticalDigits.Top = 120; verticalDigits.Width = 48; verticalDigits.IsVertical = true; verticalDigits.LedNoContent = "7";

            LedAPI.UpdateLEDScreen(new List<LedScreenInfo> { horizontal, horizontalDigits, vertical, verticalDigits });

            var areas = Report("card 1: program 0 area");
            Assert.Equal(6, areas.Length);
            Assert.Contains("area 0 at 8,4 64x16 ", areas[0]);
            // A digit row shrinks its text from 64 to 58 and puts a 6-wide strip right after it,
            // at 8 + 58 = 66, ending where the row ends.
            Assert.Contains("area 1 at 8,20 58x16 ", areas[1]);
            // the last four digits, 6x4 each, stacked into one bitmap
            Assert.Contains("area 2 at 66,20 6x16 frame 0 color 0x0 picture | image 6x16 ", areas[2]);
            // Vertical rows swap axes: Left 2, Top 100, Width 48 and Height 16 become position
            // 100,2 and size 16x48.
            Assert.Contains("area 3 at 100,2 16x48 ", areas[3]);
            // The same split applies along the swapped axis: 16 − 6 leaves 10 for text, and the
            // strip starts at 120 + 10 = 130. One digit makes a 6x4 image.
            Assert.Contains("area 4 at 120,2 10x48 ", areas[4]);
            Assert.Contains("area 5 at 130,2 6x48 frame 0 color 0x0 picture | image 6x4 ", areas[5]);
        }

        [Fact]
        public void UpdateLEDScreen_AppliesFrameMotionAndFontSettings()
        {
            var framedStatic = Row(1, "甲");
            framedStatic.ShowType = ShowType.WithFrame;
            framedStatic.IsMove = false;
            var moving = Row(1, "乙");
            moving.FontSize = 16;
            moving.FontColor = Led2008.g_iRed;
            var vertical = Row(1, "丙");
            vertical.IsVertical = true;

            LedAPI.UpdateLEDScreen(new List<LedScreenInfo> { framedStatic, moving, vertical });

            var areas = Report("card 1: program 0 area");
            // WithFrame gives frame mode 5; a zero FontColor shows as 0xFF00 and a zero FontSize
            // as 12.
            Assert.Contains(" frame 5 ", areas[0]);
            Assert.Contains("font 宋体 12 bold 0 italic 0 underline 0 color 0xFF00 ", areas[0]);
            // A still row gets action 1 with hold -1, and a moving one gets action 3 with hold 10.
            Assert.Contains("action 1 speed 10 hold -1 ", areas[0]);
            Assert.Contains(" frame 0 ", areas[1]);
            Assert.Contains("font 宋体 16 bold 0 italic 0 underline 0 color 0xFF ", areas[1]);
            Assert.Contains("action 3 speed 10 hold 10 ", areas[1]);
            // the vertical form of the font only for vertical rows
            Assert.Contains("font @宋体 12 ", areas[2]);
        }

        /// <summary>
        /// All spaces are dropped, both ASCII and full-width parentheses become ︵ and ︶, and the
        /// escaped \\n stays. Null content becomes a single space.
        /// </summary>
        [Theory]
        [InlineData("  (甲 乙)\\n丙（丁） ", "\"︵甲乙︶\\n丙︵丁︶\"")]
        [InlineData(null, "\" \"")]
        public void UpdateLEDScreen_ParsesContent(string strContent, string strShown)
        {
            LedAPI.UpdateLEDScreen(new List<LedScreenInfo> { Row(1, strContent) });

            Assert.EndsWith(strShown, Report("card 1: program 0 area 0")[0]);
        }

        [Fact]
        public void UpdateLEDScreen_ReturnsFailedCardAndSendsTheOthers()
        {
            // Card 5 has no ini section and fails alone; cards 2 and 1 each still send once.
            var errors = LedAPI.UpdateLEDScreen(new List<LedScreenInfo> { Row(2, "乙"), Row(5, "未配置"), Row(1, "甲") });

            Assert.Equal(new[] { 5 }, errors.Keys);
            Assert.IsType<LedException>(errors[5]);
            Assert.Single(Report("card 1: send"));
            Assert.Single(Report("card 2: send"));
        }

        [Fact]
        public void UpdateLEDScreen_ReportsMissingDigitFolder()
        {
            string strFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LED_Numbers");
            // The folder is moved aside and restored in finally so later tests still find it.
            // Without it, card 1 fails before anything is sent.
            Directory.Move(strFolder, strFolder + ".moved");
            try
            {
                var row = Row(1, "甲");
                row.LedNoContent = "12";

                var errors = LedAPI.UpdateLEDScreen(new List<LedScreenInfo> { row });

                Assert.Contains("LED_Numbers", errors[1].Message);
                Assert.Empty(Report("card 1: send"));
            }
            finally
            {
                Directory.Move(strFolder + ".moved", strFolder);
            }
        }

        [Fact]
        public void UpdateLEDScreen_GivesEmptyResultForNoRows()
        {
            // Both null and an empty list give no errors and no card report lines.
            Assert.Empty(LedAPI.UpdateLEDScreen(null));
            Assert.Empty(LedAPI.UpdateLEDScreen(new List<LedScreenInfo>()));
            Assert.Empty(Report("card"));
        }
    }
}
