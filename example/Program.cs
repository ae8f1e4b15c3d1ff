/*
 * Builds four screen rows, three for card 1 and one for card 5, and hands them to
 * LedAPI.UpdateLEDScreen. It then prints how many cards failed and the message for each.
 */
using JALMENO.LED;
using JALMENO.LED.Models;
using System;
using System.Collections.Generic;

namespace Example
{
    /// <summary>
    /// Rebuilds the screens of card 1, which EQ2008_Dll_Set.ini configures, and card 5, which it
    /// does not, then prints the errors that came back.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            List<LedScreenInfo> ledList = new List<LedScreenInfo>();
            ledList.Add(new LedScreenInfo { CardNo = 1, Content = "1号窗口 (请稍候)", LedNoContent = "A0123", Left = 0, Top = 0, Width = 64, Height = 16, IsMove = true });
            ledList.Add(new LedScreenInfo { CardNo = 1, Content = "欢迎光临", Left = 0, Top = 16, Width = 64, Height = 16, ShowType = ShowType.WithFrame, FontColor = Led2008.g_iRed });
            // The literal holds a backslash followed by n, not a newline, and LedAPITests show
            // such text reaching the card as written.
            ledList.Add(new LedScreenInfo { CardNo = 1, Content = "竖排\\n文字", LedNoContent = "42", Left = 0, Top = 64, Width = 32, Height = 16, IsVertical = true, FontSize = 10 });
            ledList.Add(new LedScreenInfo { CardNo = 5, Content = "未配置的卡", Left = 0, Top = 0, Width = 64, Height = 16 });

            // The dictionary is keyed by card number and holds only the cards that failed; a
            // failing card does not stop the others being sent.
            Dictionary<int, LedException> errors = LedAPI.UpdateLEDScreen(ledList);
            Console.WriteLine("{0} card(s) failed", errors.Count);
            foreach (var error in errors)
            {
                Console.WriteLine("card {0}: {1}", error.Key, error.Value.Message);
            }
        }
    }
}
