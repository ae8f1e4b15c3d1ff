/*
 * Pushes a list of screen entries to LED controller cards through the Led2008 wrappers. Entries
 * are grouped by card number. For each card the screen is opened, its programs deleted, one new
 * program created, a text area (plus, optionally, a strip of digit images) added per entry, and
 * the program sent. Vertical entries swap axes. Six pixels of width are reserved when a digit
 * strip is shown. A LedException on one card is recorded and the remaining cards are still
 * processed.
 */
using JALMENO.LED.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JALMENO.LED
{
    public class LedAPI
    {
        /// <summary>
        /// 更新led电子屏功能
        /// </summary>
        /// <param name="ledList">电子屏显示信息</param>
        public static Dictionary<int,LedException> UpdateLEDScreen(List<LedScreenInfo> ledList)
        {
            Dictionary<int, LedException> dic = new Dictionary<int, LedException>();
            if (ledList != null && ledList.Count > 0)
            {
                // Distinct card numbers in ascending order. Example: entries on cards 3, 1, 3 are
                // processed as card 1, then card 3.
                var allCards = ledList.GroupBy(r => r.CardNo).Select(r => r.Key).OrderBy(r => r).ToList();
                foreach (var card in allCards)
                {
                    // Only LedException is caught. Any other exception, such as one from
                    // Image.FromFile for a missing digit file, leaves this method and skips the
                    // remaining cards.
                    try
                    {
                        var cardLedList = ledList.Where(r => r.CardNo == card).ToList();
                        UpdateLEDScreenByCard(card, cardLedList);
                    }
                    catch(LedException ex)
                    {
                        // Each card appears once in allCards, so Add never meets a duplicate key.
                        dic.Add(card, ex);
                    }
                }
            }
            // An empty result means no card raised a LedException. A null or empty input also
            // gives an empty dictionary.
            return dic;
        }

        /// <summary>
        /// Each Led2008 wrapper called here throws LedException on failure. The first failing step
        /// ends this card before SendToScreen is reached.
        /// </summary>
        private static void UpdateLEDScreenByCard(int cardNo, List<LedScreenInfo> ledList)
        {
            Led2008.OpenScreen(cardNo);
            Led2008.DelAllProgram(cardNo);
            // Every area of this card goes into this one program index. AddProgram wraps
            // exceptions but does not check the returned value.
            int n_ItemNum = Led2008.AddProgram(cardNo, false, 10);

            foreach (var ledModel in ledList)
            {
                // Defaults for every entry are 12-point green text, left aligned. The entry's own
                // fields below override position, size, frame mode, font size and color.
                User_Text tempText = new User_Text();
                tempText.BkColor = 0;
                tempText.chContent = ParseContent(ledModel.Content);
                tempText.FontInfo.bFontBold = false;      //字体：白体//
                tempText.FontInfo.bFontItaic = false;     //字体：非斜体//
                tempText.FontInfo.bFontUnderline = false; //字体：无下划线//
                tempText.FontInfo.iFontSize = 12;                //字体大小
                tempText.FontInfo.iAlignStyle = 0; //对齐方式：0 左对齐//
                tempText.FontInfo.iVAlignerStyle = 1; //垂直对齐方式//
                tempText.FontInfo.iRowSpace = 1; //行间距//

                tempText.MoveSet.bClear = false;          //动画方式：取消显示文本时清除边框区域//
                tempText.MoveSet.iActionSpeed = 10;        //动作速度//
                tempText.MoveSet.iActionType = 3;         //动作类型//
                tempText.MoveSet.iHoldTime = 10;          //停留时间//
                tempText.MoveSet.iClearActionType = 0;    //结束动作类型：0 不清除 //
                tempText.MoveSet.iClearSpeed = 10;         //结束动作速度//
                tempText.MoveSet.iFrameTime = 20;         //边框时间//
                tempText.FontInfo.colorFont = Led2008.g_iGreen; //字体颜色
                tempText.PartInfo.FrameColor = 0;  //画框颜色//
                tempText.PartInfo.iFrameMode = 0;  //边框流动方式//
                // The leading @ selects the vertical form of the font, which goes with the axis
                // swap for vertical entries below; horizontal entries keep the plain font.
                tempText.FontInfo.strFontName = ledModel.IsVertical ? "@宋体" : "宋体";//字体：名称//
                // Static entries override the hold time and action type set above.
                if (!ledModel.IsMove) {
                    tempText.MoveSet.iHoldTime = -1;
                    tempText.MoveSet.iActionType = 1;
                }

                // Vertical entries swap axes: Top becomes X, Left becomes Y, Width becomes the
                // area height and Height the area width.
                if (ledModel.IsVertical)
                {
                    tempText.PartInfo.iX = ledModel.Top; //文本区域X坐标
                    tempText.PartInfo.iY = ledModel.Left;           //文本区域Y坐标
                    tempText.PartInfo.iHeight = ledModel.Width; //文本区域高度
                    if (!string.IsNullOrWhiteSpace(ledModel.LedNoContent)) 
                    {
                        // Example: Height 40 with a non-blank LedNoContent gives a text width of
                        // 34, leaving 6 pixels for the digit strip.
                        tempText.PartInfo.iWidth = ledModel.Height - 6;   //文本区域宽度
                    }
                    else
                    {
                        tempText.PartInfo.iWidth = ledModel.Height;   //文本区域宽度
                    }
                }
                else
                {
                    tempText.PartInfo.iX = ledModel.Left;           //文本区域X坐标
                    tempText.PartInfo.iY = ledModel.Top;
                    tempText.PartInfo.iHeight = ledModel.Height; //文本区域高度
                    if (!string.IsNullOrWhiteSpace(ledModel.LedNoContent))
                    {
                        // Example: Width 64 with LedNoContent "0012" gives a 58-wide text area,
                        // and AddBmpToProgram places the strip at X + 58.
                        tempText.PartInfo.iWidth = ledModel.Width - 6;   //文本区域宽度
                    }
                    else
                    {
                        tempText.PartInfo.iWidth = ledModel.Width;   //文本区域宽度
                    }
                }
                // Any other ShowType keeps the frame mode 0 set above.
                if (ledModel.ShowType == ShowType.Normal)
                {
                    tempText.PartInfo.iFrameMode = 0;
                }
                else if (ledModel.ShowType == ShowType.WithFrame)
                {
                    tempText.PartInfo.iFrameMode = 5;
                }

                // Only positive values override, so 0 keeps the 12-point size. A FontColor of 0
                // cannot be chosen here; it keeps green.
                if (ledModel.FontSize>0)
                {
                    tempText.FontInfo.iFontSize = ledModel.FontSize;
                }
                if (ledModel.FontColor>0)
                {
                    tempText.FontInfo.colorFont = ledModel.FontColor;
                }

                // The text area is added first, and AddBmpToProgram reads tempText's final X, Y,
                // and height to place the strip.
                Led2008.AddText(cardNo, tempText, n_ItemNum);

                if (!string.IsNullOrWhiteSpace(ledModel.LedNoContent))
                {
                    AddBmpToProgram(ledModel, tempText, n_ItemNum);
                }
            }
            Led2008.SendToScreen(cardNo);
        }

        /// <summary>
        /// In both orientations x works out to the text area's X plus its width, so the 6-wide
        /// strip sits directly after the text and shares its Y and height.
        /// </summary>
        private static void AddBmpToProgram(LedScreenInfo ledModel,User_Text tempText,int programIndex)
        {
            int x = 0;
            int y = 0;
            string numbers = ledModel.LedNoContent;
            if (ledModel.IsVertical)
            {
                x = tempText.PartInfo.iX + ledModel.Height - 6;
            }
            else
            {
                x = tempText.PartInfo.iX + ledModel.Width - 6;
            }
            y = tempText.PartInfo.iY;
            string bmpNumberFolder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LED_Numbers");
            //***************位图类****************//
            User_MoveSet MoveSet = new User_MoveSet(); //动画块设置//
            MoveSet.bClear = true;//清除边框//
            MoveSet.iActionSpeed = 4;  //动作速度  //
            MoveSet.iActionType = 1; //动作类型  //
            MoveSet.iHoldTime = 50;   //停留时间  //
            MoveSet.iClearActionType = 1;//清除边框动作类型//
            MoveSet.iClearSpeed = 4; //清除边框速度//
            MoveSet.iFrameTime = 20;//边框时间//


            /*
             * 因为led只能4个数字一组
             * 所以只能取后4位
             */
            if (numbers.Length > 4) 
            {
                // Example: "12345" becomes "2345". Strings of four characters or fewer are kept
                // whole.
                numbers = numbers.Substring(numbers.Length - 4, 4);
            }
            List<System.Drawing.Bitmap> listBmp = new List<System.Drawing.Bitmap>();


            //初始化 图片类
            User_Bmp BmpZone = new User_Bmp();
            BmpZone.PartInfo.iHeight = tempText.PartInfo.iHeight;
            BmpZone.PartInfo.iWidth = 6;
            BmpZone.PartInfo.iX = x;
            BmpZone.PartInfo.iY = y;


            System.Drawing.Bitmap bmp = null;
            try
            {
                // Characters are loaded last to first, so the merged image has the last digit at
                // the top. For "2345" the list holds 5, 4, 3, 2.
                for (int i = numbers.Length-1; i >=0; i--)
                {
                    string numberStr = numbers.Substring(i, 1);
                    if (!Directory.Exists(bmpNumberFolder))
                    {
                        throw new LedException("LED图片数字文件夹{"+bmpNumberFolder+"}不存在！请联系客服人员！");
                    }
                    // Each character maps to LED_Numbers/<char>.jpg, scaled to 6 by 4. A character
                    // with no matching file makes FromFile throw.
                    System.Drawing.Image image = System.Drawing.Image.FromFile(Path.Combine(bmpNumberFolder, numberStr + ".jpg"));
                    System.Drawing.Bitmap bitMap = new System.Drawing.Bitmap(image,6, 4);   //动态加载图片到位图类//
                    image.Dispose();
                    listBmp.Add(bitMap);
                }
                // Four digits merge into a 6 by 16 image, which AddBmpZone2 sends into a new
                // bitmap zone of this program.
                bmp = MergerImg(listBmp.ToArray());
                Led2008.AddBmpZone2(ledModel.CardNo, bmp, BmpZone, MoveSet, programIndex);
            }
            catch (LedException ex)
            {
                throw ex;
            }
            finally
            {
                try
                {
                    // bmp is null when a digit failed to load or merge. AddBmpZone2 has usually
                    // disposed it already; the repeat Dispose is a no-op.
                    bmp?.Dispose();
                    bmp = null;
                    
                    // The per-digit bitmaps were only needed for merging. Errors while disposing
                    // them are swallowed.
                    foreach (var bm in listBmp)
                    {
                        bm.Dispose();
                    }
                    listBmp.Clear();
                    listBmp = null;
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// 合并图像
        /// </summary>
        /// <param name="maps">需要合并图像数组</param>
        /// <returns></returns>
        private static System.Drawing.Bitmap MergerImg(params System.Drawing.Bitmap[] maps)
        {
            int imgCount = maps.Length;  //用户选择合并文件个数
            if (imgCount == 0)
            {
                throw new Exception("图片数不能够为0");
            }
            // Each map is drawn at i times its own height. The stack has no gaps only when every
            // map matches the first map's size, as the 6 by 4 digits do. The caller owns the
            // returned bitmap.
            System.Drawing.Bitmap img = new System.Drawing.Bitmap(maps[0].Width, maps[0].Height * imgCount);
            //创建一个画板    
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(img);
            //清空画布并以白色背景色填充    
            g.Clear(System.Drawing.Color.White);
            for (int i = 0; i < imgCount; i++)
            {
                /*
                 * 因为要实现竖直的
                 * 每一列的高度是一致的
                 * 所以每一列只要控制横坐标一致就好
                 * 纵坐标为当前数值列*当前高度    
                */
                g.DrawImage(maps[i], 0, i* maps[i].Height,maps[i].Width, maps[i].Height);
            }
            g.Dispose();
            return img;
        }

        private static string ParseContent(string content)
        {
            // Null or whitespace-only content returns a single space.
            string retvalue = " ";
            if (string.IsNullOrWhiteSpace(content))
            {
                return retvalue;
            }
            retvalue = content.Trim();
            //特殊字符过滤//
            retvalue = retvalue.Replace("\\n", "\n");//换行
            // Both ASCII and full-width parentheses are replaced by the ToSBC result of the
            // vertical presentation-form brackets.
            retvalue = retvalue.Replace("(", StringUtil.ToSBC("︵"));//竖大括号
            retvalue = retvalue.Replace(")", StringUtil.ToSBC("︶"));//竖大括号
            retvalue = retvalue.Replace("（", StringUtil.ToSBC("︵"));//竖大括号
            retvalue = retvalue.Replace("）", StringUtil.ToSBC("︶"));//竖大括号
            // Runs after Trim, so words with spaces between them run together on the screen.
            retvalue = retvalue.Replace(" ", "");//去除空格
            retvalue = retvalue.Replace("  ", "");//去除空格
            return retvalue;
        }
    }
}
