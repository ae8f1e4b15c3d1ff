/*
 * Builds programs and their areas on card 1 through Led2008, sends them with SendToScreen and
 * compares each area's report line. AddProgram numbers programs from 0. Every Add call that
 * creates an area returns the next index within its program, counting text, picture, clock, timer,
 * temperature and RTF areas in one sequence. Part and TempFile only shorten the setup. The failure
 * tests check that a missing program, file or card surfaces as LedException.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace JALMENO.LED.Tests
{
    /// <summary>
    /// Programs and their areas built by hand through Led2008.
    /// </summary>
    public class Led2008ProgramTests : StandInTest
    {
        /// <summary>
        /// Frame mode and frame color stay 0, which the reports show as frame 0 color 0x0.
        /// </summary>
        private static User_PartInfo Part(int iX, int iY, int iWidth, int iHeight)
        {
            return new User_PartInfo { iX = iX, iY = iY, iWidth = iWidth, iHeight = iHeight };
        }

        /// <summary>
        /// The callback creates the file at a fresh temp path, and the caller deletes it
        /// afterwards.
        /// </summary>
        private string TempFile(string strExtension, Action<string> write)
        {
            string strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + strExtension);
            write(strFile);
            return strFile;
        }

        [Fact]
        public void Programs_AreAddedDeletedAndSent()
        {
            Assert.Equal(0, Led2008.AddProgram(1, true, 20));
            Assert.Equal(1, Led2008.AddProgram(1));
            Led2008.AddText(1, "乙", 0, 0, 16, 64, 1);

            // Deleting program 0 moves the default program down to index 0. The report therefore
            // shows its defaults, wait 0 and play 10, with the single text area "乙".
            Led2008.DelProgram(1, 0);
            Led2008.SendToScreen(1);

            Assert.Equal(new[] { "card 1: program 0 wait 0 play 10, 1 area(s)" }, Report("card 1: program 0 wait"));
            Assert.EndsWith("\"乙\"", Report("card 1: program 0 area 0")[0]);

            Led2008.DelAllProgram(1);
            Led2008.SendToScreen(1);
            // The first send line comes from the earlier send; the second shows nothing left after
            // DelAllProgram.
            Assert.Equal("card 1: send 0 program(s)", Report("card 1: send")[1]);
        }

        [Fact]
        public void TextAreas_AreAddedWithTheirFonts()
        {
            int iProgram = Led2008.AddProgram(1);
            // The escaped \\n is a backslash followed by n, and the area report keeps it as
            // written.
            User_Text text = new User_Text { chContent = "甲\\n乙", PartInfo = Part(0, 0, 64, 32) };
            text.FontInfo.strFontName = "黑体";
            text.FontInfo.iFontSize = 14;
            text.FontInfo.bFontBold = true;
            User_SingleText singleText = new User_SingleText { chContent = "丙", PartInfo = Part(0, 32, 64, 16) };

            Assert.Equal(0, Led2008.AddText(1, text, iProgram));
            // The string overload takes height before width: 16, 64 is reported as 64x16 at 0,48.
            Assert.Equal(1, Led2008.AddText(1, "丁", 0, 48, 16, 64, iProgram));
            Assert.Equal(2, Led2008.AddSingleText(1, singleText, iProgram));
            Assert.Equal(3, Led2008.AddSingleText(1, "戊", 64, 0, 16, 64, iProgram));
            Led2008.SendToScreen(1);

            var areas = Report("card 1: program 0 area");
            Assert.Contains("text bk 0x0 font 黑体 14 bold 1 italic 0 ", areas[0]);
            Assert.EndsWith("\"甲\\n乙\"", areas[0]);
            // Text given as a string gets the font 宋体 12, color 0xFFFF and row space 2.
            Assert.Contains("at 0,48 64x16 frame 0 color 0x0 text bk 0x0 font 宋体 12 bold 0 italic 0 underline 0 color 0xFFFF align 0 valign 0 rowspace 2 ", areas[1]);
            Assert.Contains("at 0,32 64x16 frame 0 color 0x0 singletext ", areas[2]);
            // The string single-text overload sets frame color 0xFF, font size 16 and color 0xFF,
            // with motion action 2, speed 6 and hold 20.
            Assert.Contains("at 64,0 64x16 frame 0 color 0xFF singletext bk 0x0 font 宋体 16 bold 0 italic 0 underline 0 color 0xFF ", areas[3]);
            Assert.Contains("action 2 speed 6 hold 20 ", areas[3]);
        }

        [Fact]
        public void PictureAreas_TakeFilesAndBitmaps()
        {
            string strBmpFile = TempFile(".bmp", r => new Bitmap(64, 32).Save(r));
            int iProgram = Led2008.AddProgram(1);
            User_MoveSet MoveSet = new User_MoveSet { iActionType = 1, iHoldTime = 30 };

            // AddBmpZone opens area 0 with the file. AddBmpFile and AddBmp then append to area 0,
            // named by their second argument, so one report line lists three pictures joined by "
            // | ", the last sized 16x8.
            Assert.Equal(0, Led2008.AddBmpZone(1, strBmpFile, new User_Bmp { PartInfo = Part(0, 0, 64, 32) }, MoveSet, iProgram));
            Assert.True(Led2008.AddBmpFile(1, 0, strBmpFile, MoveSet, iProgram));
            Assert.True(Led2008.AddBmp(1, 0, strBmpFile, 16, 8, MoveSet, iProgram));
            // The Bitmap overloads work the same way: AddBmpZone2 opens area 1 and AddBmp2 appends
            // to it, each reported with its bitmap's size.
            Assert.Equal(1, Led2008.AddBmpZone2(1, new Bitmap(20, 10), new User_Bmp { PartInfo = Part(64, 0, 20, 10) }, MoveSet, iProgram));
            Assert.True(Led2008.AddBmp2(1, 1, new Bitmap(5, 6), MoveSet, iProgram));
            // A fresh GDI handle from GetHbitmap is freed here, so DeleteObject returns true.
            Assert.True(Led2008.DeleteObject(new Bitmap(2, 2).GetHbitmap()));
            Led2008.SendToScreen(1);

            var areas = Report("card 1: program 0 area");
            Assert.Equal("card 1: program 0 area 0 at 0,0 64x32 frame 0 color 0x0 picture"
                + " | file " + strBmpFile + " action 1 speed 0 hold 30 clear 0 clearaction 0 clearspeed 0 frametime 0"
                + " | file " + strBmpFile + " action 1 speed 0 hold 30 clear 0 clearaction 0 clearspeed 0 frametime 0"
                + " | image 16x8 action 1 speed 0 hold 30 clear 0 clearaction 0 clearspeed 0 frametime 0", areas[0]);
            Assert.Contains("picture | image 20x10 action 1 ", areas[1]);
            Assert.Contains(" | image 5x6 action 1 ", areas[1]);
            File.Delete(strBmpFile);
        }

        [Fact]
        public void ClockTemperatureTimerAndRtfAreas_AreAdded()
        {
            string strRtfFile = TempFile(".rtf", r => File.WriteAllText(r, @"{\rtf1 甲}"));
            int iProgram = Led2008.AddProgram(1);
            User_DateTime dateTime = new User_DateTime { PartInfo = Part(0, 0, 64, 16) };
            User_Timer timer = new User_Timer { PartInfo = Part(0, 32, 64, 16) };
            User_RTF rtf = new User_RTF { strFileName = strRtfFile, PartInfo = Part(0, 48, 64, 16) };

            Assert.Equal(0, Led2008.AddTimeArea(1, dateTime, iProgram));
            Assert.Equal(1, Led2008.AddTemperature(1, new User_Temperature { PartInfo = Part(0, 16, 64, 16) }, iProgram));
            Assert.Equal(2, Led2008.User_AddTimeCount(1, ref timer, iProgram));
            Assert.Equal(3, Led2008.AddRTF(1, rtf, iProgram));
            // The string overload reports action 20, hold 20, clearspeed 4 and frametime 20, while
            // the struct call above with a default MoveSet reports zeros.
            Assert.Equal(4, Led2008.AddRTF(1, strRtfFile, 64, 0, 16, 64, iProgram));
            Led2008.SendToScreen(1);

            var areas = Report("card 1: program 0 area");
            Assert.EndsWith("area 0 at 0,0 64x16 frame 0 color 0x0 time", areas[0]);
            Assert.EndsWith("area 1 at 0,16 64x16 frame 0 color 0x0 temperature", areas[1]);
            Assert.EndsWith("area 2 at 0,32 64x16 frame 0 color 0x0 timer", areas[2]);
            Assert.EndsWith("area 3 at 0,48 64x16 frame 0 color 0x0 rtf action 0 speed 0 hold 0 clear 0 clearaction 0 clearspeed 0 frametime 0 file " + strRtfFile, areas[3]);
            Assert.EndsWith("area 4 at 64,0 64x16 frame 0 color 0x0 rtf action 20 speed 0 hold 20 clear 0 clearaction 0 clearspeed 4 frametime 20 file " + strRtfFile, areas[4]);
            File.Delete(strRtfFile);
        }

        [Fact]
        public void AddCalls_ThrowWhenTheAreaIsNotAdded()
        {
            // program 0 does not exist yet, and the RTF file cannot be opened
            Assert.Throws<LedException>(() => Led2008.AddText(1, new User_Text { chContent = "甲" }, 0));
            Assert.Throws<LedException>(() => Led2008.AddText(1, "甲", 0, 0, 16, 64, 0));
            Assert.Throws<LedException>(() => Led2008.AddSingleText(1, new User_SingleText(), 0));
            Assert.Throws<LedException>(() => Led2008.AddSingleText(1, "甲", 0, 0, 16, 64, 0));
            Assert.Throws<LedException>(() => Led2008.AddTimeArea(1, new User_DateTime(), 0));
            Assert.Throws<LedException>(() => Led2008.AddTemperature(1, new User_Temperature(), 0));
            Led2008.AddProgram(1);
            Assert.Throws<LedException>(() => Led2008.AddRTF(1, "missing.rtf", 0, 0, 16, 64, 0));
            Assert.Throws<LedException>(() => Led2008.AddRTF(1, new User_RTF(), 0));
        }

        [Fact]
        public void ProgramAndPictureCalls_ThrowLedExceptionOnFailure()
        {
            Led2008.AddProgram(1);

            // The LedException wraps the card-level reason, which is kept in
            // InnerException.Message.
            var missingFile = Assert.Throws<LedException>(() => Led2008.AddBmpZone(1, "missing.bmp", new User_Bmp(), new User_MoveSet(), 0));
            Assert.Equal("添加指定路径图片失败！", missingFile.InnerException.Message);
            // Only program 0 exists here, so index 1 is absent, and the inner message reports the
            // -1 return.
            var missingPart = Assert.Throws<LedException>(() => Led2008.AddBmpZone2(1, new Bitmap(6, 4), new User_Bmp(), new User_MoveSet(), 1));
            Assert.Equal("添加图文区返回-1", missingPart.InnerException.Message);
            // Program 1 was never created, so deleting it throws; card 5 has no section in the ini
            // file.
            Assert.Throws<LedException>(() => Led2008.DelProgram(1, 1));
            Assert.Throws<LedException>(() => Led2008.DelAllProgram(5));
            Assert.Throws<LedException>(() => Led2008.SendToScreen(5));
        }
    }
}
