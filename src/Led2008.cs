using System;
using System.Runtime.InteropServices;

namespace JALMENO.LED
{
    /// <summary>
    /// Static P/Invoke layer over the control-card library plus thin wrappers that turn a failed
    /// return into LedException. Every call takes the card number first, and program-level calls
    /// also take the program index returned by AddProgram.
    /// </summary>
    public class Led2008
    {
        /// <summary>
        /// Colour values are packed with red in the low byte, green in the next byte: 0xFF is red,
        /// 0xFF00 green, and 0xFFFF (both set) yellow.
        /// </summary>
        public static int g_iRed = 0xFF;
        public static int g_iGreen = 0xFF00;
        public static int g_iYellow = 0xFFFF;
        public static int EQ_FALSE = 0;
        public static int EQ_TRUE = 1;

        #region 导入dll类库
        /// <summary>
        /// 添加节目
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="bWaitToEnd"></param>
        /// <param name="iPlayTime"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern int User_AddProgram(int CardNum,bool bWaitToEnd,int iPlayTime);

        /// <summary>
        /// 添加单行文本区域
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="pSingleText"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern int User_AddSingleText(int CardNum,ref User_SingleText pSingleText,int iProgramIndex);

        /// <summary>
        /// 增加文本区域
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="pText"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern int User_AddText(int CardNum,ref User_Text pText,int iProgramIndex);

        /// <summary>
        /// 增加时间区域
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="pdateTime"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern int User_AddTime(int CardNum,ref User_DateTime pdateTime,int iProgramIndex);

        /// <summary>
        /// 添加图片区域
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="pBmp"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern int User_AddBmpZone(int CardNum,ref User_Bmp pBmp,int iProgramIndex);

        /// <summary>
        /// 添加图片
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="iBmpPartNum"></param>
        /// <param name="hBitmap"></param>
        /// <param name="pMoveSet"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern bool User_AddBmp(int CardNum,int iBmpPartNum,IntPtr hBitmap,ref User_MoveSet pMoveSet,int iProgramIndex);

        /// <summary>
        /// 添加BMP文件
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="iBmpPartNum"></param>
        /// <param name="strFileName"></param>
        /// <param name="pMoveSet"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern bool User_AddBmpFile(int CardNum,int iBmpPartNum, string strFileName,ref User_MoveSet pMoveSet,int iProgramIndex);

        /// <summary>
        /// 添加RTF文件
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="pRTF"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern int User_AddRTF(int CardNum,ref User_RTF pRTF,int iProgramIndex);

        /// <summary>
        /// 增加计时器
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="pTimeCount"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern int User_AddTimeCount(int CardNum,ref User_Timer pTimeCount,int iProgramIndex);

        /// <summary>
        /// 增加温度区域
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="pTemperature"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern int User_AddTemperature(int CardNum,ref User_Temperature pTemperature,int iProgramIndex);

        /// <summary>
        /// 删除节目内容
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern bool User_DelAllProgram(int CardNum);


        /// <summary>
        /// Unlike the bool-returning imports, this returns an int, and the wrapper below treats 0
        /// as failure.
        /// </summary>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern int User_DelProgram(int CardNum, int iProgramIndex);

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern bool User_SendToScreen(int CardNum);

        /// <summary>
        /// 向系统校时
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern bool User_AdjustTime(int CardNum);

        /// <summary>
        /// 显示屏开机
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern bool User_OpenScreen(int CardNum);

        /// <summary>
        /// 关闭显示屏
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern bool User_CloseScreen(int CardNum);

        /// <summary>
        /// 设置亮度
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="iLightDegreen"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern bool User_SetScreenLight(int CardNum,int iLightDegreen);

        /// <summary>
        /// 配置信息文件
        /// </summary>
        /// <param name="strEQ2008_Dll_Set_Path"></param>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern void User_ReloadIniFile(string strEQ2008_Dll_Set_Path);

        /// <summary>
        /// 连接实时控制下位机
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern bool User_RealtimeConnect(int CardNum);

        /// <summary>
        /// 实时控制发送图片
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="iWidth"></param>
        /// <param name="iHeight"></param>
        /// <param name="hBitmap"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern bool User_RealtimeSendData(int CardNum,int x,int y,int iWidth,int iHeight,IntPtr hBitmap);

        /// <summary>
        /// 实时控制发送BMP文件数据
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="iWidth"></param>
        /// <param name="iHeight"></param>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern bool User_RealtimeSendBmpData(int CardNum,int x,int y,int iWidth,int iHeight,string strFileName);

        /// <summary>
        /// 实时控制发送字符串    
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="iWidth"></param>
        /// <param name="iHeight"></param>
        /// <param name="strText"></param>
        /// <param name="pFontInfo"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern bool User_RealtimeSendText(int CardNum, int x, int y, int iWidth, int iHeight, string strText,ref User_FontSet pFontInfo);

        /// <summary>
        /// 断开上位机与下位机的连接
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern bool User_RealtimeDisConnect(int CardNum);

        /// <summary>
        /// 实时控制清屏
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        [DllImport("EQ2008_Dll.dll", CharSet = CharSet.Ansi)]
        public static extern bool User_RealtimeScreenClear(int CardNum);

        /// <summary>
        /// 释放GDI对象
        /// </summary>
        /// <param name="hObject"></param>
        /// <returns></returns>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(IntPtr hObject);
        #endregion

        #region 方法封装
        /// <summary>
        /// 添加节目
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="bWaitToEnd"></param>
        /// <param name="iPlayTime"></param>
        /// <returns></returns>
        public static int AddProgram(int CardNum,bool bWaitToEnd=false,int iPlayTime=10)
        {
            // Only a marshalling or load failure lands in the catch; the native return value is
            // handed back unchecked, so callers must check the program index themselves.
            try
            {
                return User_AddProgram(CardNum, bWaitToEnd, iPlayTime);
            }
            catch (Exception ex)
            {
                throw new LedException("添加节目失败！",ex);
            }
        }

        /// <summary>
        /// 删除节目
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        public static int DelProgram(int CardNum,int iProgramIndex)
        {
            // Zero is taken as failure below, so any non-zero result, including a negative one, is
            // passed back as success.
            int iItem = 0;
            try
            {
                iItem = User_DelProgram(CardNum, iProgramIndex);
            }
            catch (Exception ex)
            {
                throw new LedException("删除节目失败！",ex);
            }
            if (iItem == EQ_FALSE)
            {
                throw new LedException("删除节目失败！");
            }
            return iItem;
        }

        /// <summary>
        /// 删除所有节目
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        public static bool DelAllProgram(int CardNum)
        {
            // Both a thrown exception and a false return end up as LedException, so a caller only
            // ever sees true here.
            bool retValue = false;
            try
            {
                retValue = User_DelAllProgram(CardNum);
            }
            catch (Exception ex)
            {

                throw new LedException("删除所有节目失败！",ex);
            }
            if (!retValue)
            {
                throw new LedException("删除所有节目失败！");
            }
            return retValue;
        }

        /// <summary>
        /// 添加图文区域
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="strBmpFile"></param>
        /// <param name="BmpZone"></param>
        /// <param name="MoveSet"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        public static int AddBmpZone(int CardNum, string strBmpFile, User_Bmp BmpZone, User_MoveSet MoveSet, int iProgramIndex)
        {
            // The zone is created first so its returned part number can be given to the file call;
            // the image is attached to that part.
            int iTemp = -1;
            try
            {
                iTemp = User_AddBmpZone(CardNum, ref BmpZone, iProgramIndex);
                // A negative part number means the zone was not created. The plain Exception
                // thrown here is caught just below and re-wrapped as LedException.
                if (iTemp < 0)
                {
                    throw new Exception("添加图文区返回-1");
                }
                // A false return from AddBmpFile throws, which is also caught and wrapped, so any
                // failure surfaces as LedException.
                AddBmpFile(CardNum, iTemp, strBmpFile, MoveSet, iProgramIndex);
            }
            catch (Exception ex)
            {
                throw new LedException("添加图文区域！", ex);
            }
            return iTemp;
        }

        /// <summary>
        /// 添加图文区域
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="bitMap"></param>
        /// <param name="BmpZone"></param>
        /// <param name="MoveSet"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        public static int AddBmpZone2(int CardNum, System.Drawing.Bitmap bitMap, User_Bmp BmpZone, User_MoveSet MoveSet, int iProgramIndex)
        {
            // Same sequence as AddBmpZone, but from an in-memory bitmap. AddBmp2 disposes the
            // bitmap passed in, so the caller must not use it afterwards.
            int iTemp = -1;
            try
            {
                iTemp = User_AddBmpZone(CardNum, ref BmpZone, iProgramIndex);
                if (iTemp < 0)
                {
                    throw new Exception("添加图文区返回-1");
                }
                AddBmp2(CardNum, iTemp, bitMap, MoveSet, iProgramIndex);
            }
            catch (Exception ex)
            {
                throw new LedException("添加图文区域失败！", ex);
            }
            return iTemp;
        }

        /// <summary>
        /// 添加图片文件
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="iBmpPartNum"></param>
        /// <param name="strBmpFile"></param>
        /// <param name="pMoveSet"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        public static bool AddBmpFile(int CardNum, int iBmpPartNum, string strBmpFile,User_MoveSet pMoveSet, int iProgramIndex)
        {
            // No try/catch here, so a failure arrives as a plain Exception; AddBmpZone wraps it
            // when it calls this method.
            bool retValue = User_AddBmpFile(CardNum, iBmpPartNum, strBmpFile, ref pMoveSet, iProgramIndex);
            if (!retValue)
            {
                throw new Exception("添加指定路径图片失败！");
            }
            return retValue;
        }

        /// <summary>
        /// 添加图片句柄
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="iBmpPartNum"></param>
        /// <param name="strBmpFile"></param>
        /// <param name="pMoveSet"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        public static bool AddBmp(int CardNum, int iBmpPartNum, string strBmpFile, int iWidth,int iHeight,User_MoveSet pMoveSet, int iProgramIndex)
        {
            // Image.FromFile opens the file, and the copy is scaled to iWidth x iHeight. For
            // example, a 64x32 file with 16,8 passed in becomes a 16x8 bitmap.
            System.Drawing.Image image = System.Drawing.Image.FromFile(strBmpFile);
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(image,iWidth,iHeight);
            image.Dispose();
            // GetHbitmap makes a separate GDI bitmap handle that must be released with
            // DeleteObject; disposing the managed Bitmap does not free it.
            IntPtr pIntPtr = bmp.GetHbitmap();
            bool retValue = false;
            try
            {
                retValue = User_AddBmp(CardNum, iBmpPartNum, pIntPtr, ref pMoveSet, iProgramIndex);
                if (!retValue)
                {
                    throw new Exception("返回值：FALSE");
                }
            }
            catch (Exception ex)
            {
                throw new LedException("添加图片句柄失败！",ex);
            }
            finally
            {
                DeleteObject(pIntPtr);
                bmp.Dispose();
                bmp = null;
            }
            return retValue;
        }

        public static bool AddBmp2(int CardNum,int iBmpPartNum, System.Drawing.Bitmap bmp, User_MoveSet pMoveSet, int iProgramIndex)
        {
            // The GDI handle is a copy, so it can be freed in finally whether or not the native
            // call succeeded.
            IntPtr pIntPtr = bmp.GetHbitmap();
            bool retValue = false;
            try
            {
                retValue = User_AddBmp(CardNum, iBmpPartNum, pIntPtr, ref pMoveSet, iProgramIndex);
                if (!retValue)
                {
                    throw new Exception("返回值：FALSE");
                }
            }
            catch (Exception ex)
            {
                throw new LedException("添加图片句柄失败！", ex);
            }
            finally
            {
                // Cleanup errors are swallowed so they cannot hide the LedException raised in the
                // catch block.
                try
                {
                    DeleteObject(pIntPtr);
                    // This disposes the caller's bitmap; the caller's reference is left pointing
                    // at a disposed object.
                    bmp.Dispose();
                    bmp = null;
                }
                catch
                {

                }
            }
            return retValue;
        }

        /// <summary>
        /// 添加时间区域
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="DateTime"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        public static int AddTimeArea(int CardNum,User_DateTime DateTime,int iProgramIndex)
        {
            // Only -1 counts as failure here; any other value is returned as the area index. This
            // holds for the Add* wrappers below too.
            int ret = User_AddTime(CardNum, ref DateTime, iProgramIndex);
            if (-1 == ret)
            {
                throw new LedException("添加时间失败！");
            }
            return ret;
        }

        /// <summary>
        /// 添加温度区域
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="temperature"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        public static int AddTemperature(int CardNum,User_Temperature temperature,int iProgramIndex)
        {
            int ret = User_AddTemperature(CardNum, ref temperature, iProgramIndex);
            if (-1 == ret)
            {
               throw new LedException("添加温度失败！");
            }
            return ret;
        }

        /// <summary>
        /// 添加单行文本
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="SingleText"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        public static int AddSingleText(int CardNum,User_SingleText SingleText,int iProgramIndex)
        {
            int ret = User_AddSingleText(CardNum, ref SingleText, iProgramIndex);
            if (-1 == ret)
            {
                throw new LedException("添加单行文本失败！");
            }
            return ret;
        }

        /// <summary>
        /// 添加单行文本
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="chContent"></param>
        /// <param name="iX"></param>
        /// <param name="iY"></param>
        /// <param name="iHeight"></param>
        /// <param name="iWidth"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        public static int AddSingleText(int CardNum, string chContent, int iX, int iY, int iHeight, int iWidth, int iProgramIndex)
        {
            //初始化文本类
            User_SingleText tempText = new User_SingleText();
            // Fixed preset: 16-pt red 宋体 text that moves in from the right, per action type 2.
            // That action needs iFontSize set, as noted at the action type line.
            tempText.BkColor = 0;
            tempText.chContent = chContent;
            tempText.PartInfo.iFrameMode = 0; //边框流动方式//

            tempText.PartInfo.iHeight = iHeight; //文本区域高度
            tempText.PartInfo.iWidth = iWidth;   //文本区域宽度
            tempText.PartInfo.iX = iX;           //文本区域X坐标
            tempText.PartInfo.iY = iY;           //文本区域Y坐标
            tempText.FontInfo.bFontBold = false;      //字体：白体
            tempText.FontInfo.bFontItaic = false;     //字体：非斜体
            tempText.FontInfo.bFontUnderline = false; //字体：无下划线
            tempText.FontInfo.colorFont = Led2008.g_iRed; //字体颜色
            tempText.FontInfo.iFontSize = 16;                //字体大小
            tempText.PartInfo.FrameColor = Led2008.g_iRed; //画框颜色
            tempText.FontInfo.strFontName = "宋体";//字体：名称//

            tempText.MoveSet.bClear = false;          //动画方式：取消显示文本时清除边框区域//
            tempText.MoveSet.iActionSpeed = 6;        //动作速度//
            tempText.MoveSet.iActionType = 2;         //动作类型:从右移入（此种动作参数必须设置字体大小--FontSize）//
            tempText.MoveSet.iHoldTime = 20;          //停留时间//
            tempText.MoveSet.iClearActionType = 0;    //结束动作类型：0 不清除 //
            tempText.MoveSet.iClearSpeed = 0;         //结束动作速度//
            tempText.MoveSet.iFrameTime = 20;         //边框时间//

            int ret = User_AddSingleText(CardNum, ref tempText, iProgramIndex);
            if (-1 == ret)
            {
                throw new LedException("添加单行文本失败！");
            }
            return ret;
        }

        /// <summary>
        /// 添加文本
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="tempText"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        public static int AddText(int CardNum,User_Text tempText,int iProgramIndex)
        {
            // Turns the two-character sequence backslash-n, as typed in stored text, into a real
            // newline before handing it to the library. Throws NullReferenceException when
            // chContent is null.
            tempText.chContent = tempText.chContent.Replace("\\n", "\n");
            int ret = User_AddText(CardNum, ref tempText, iProgramIndex);
            if (-1 == ret)
            {
                throw new LedException("添加文本失败！");
            }
            return ret;
        }

        /// <summary>
        ///  添加文本
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="chContent"></param>
        /// <param name="iX"></param>
        /// <param name="iY"></param>
        /// <param name="iHeight"></param>
        /// <param name="iWidth"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        public static int AddText(int CardNum, string chContent, int iX, int iY, int iHeight, int iWidth, int iProgramIndex)
        {
            //初始化文本类
            User_Text tempText = new User_Text();
            // Fixed preset: 12-pt yellow 宋体, left and top aligned, 2-px row spacing, with no
            // frame.
            tempText.BkColor = 0;
            // Throws NullReferenceException when chContent is null.
            tempText.chContent = chContent.Replace("\\n", "\n");
            tempText.PartInfo.FrameColor = 0;  //画框颜色//
            tempText.PartInfo.iFrameMode = 0;  //边框流动方式//

            tempText.PartInfo.iHeight = iHeight; //文本区域高度
            tempText.PartInfo.iWidth = iWidth;   //文本区域宽度
            tempText.PartInfo.iX = iX;           //文本区域X坐标
            tempText.PartInfo.iY = iY;           //文本区域Y坐标
            tempText.FontInfo.bFontBold = false;      //字体：白体//
            tempText.FontInfo.bFontItaic = false;     //字体：非斜体//
            tempText.FontInfo.bFontUnderline = false; //字体：无下划线//
            tempText.FontInfo.colorFont = Led2008.g_iYellow; //字体颜色
            tempText.FontInfo.iFontSize = 12;                //字体大小
            tempText.FontInfo.strFontName = "宋体";//字体：名称//
            tempText.FontInfo.iAlignStyle = 0; //对齐方式：0 左对齐//
            tempText.FontInfo.iVAlignerStyle = 0; //垂直对齐：0 上对齐//
            tempText.FontInfo.iRowSpace = 2; //行间距//

            tempText.MoveSet.bClear = false;          //动画方式：取消显示文本时清除边框区域//
            tempText.MoveSet.iActionSpeed = 5;        //动作速度//
            tempText.MoveSet.iActionType = 0;         //动作类型//
            tempText.MoveSet.iHoldTime = 20;          //停留时间//
            tempText.MoveSet.iClearActionType = 0;    //结束动作类型：0 不清除 //
            tempText.MoveSet.iClearSpeed = 4;         //结束动作速度//
            tempText.MoveSet.iFrameTime = 20;         //边框时间//

            int ret = User_AddText(CardNum, ref tempText, iProgramIndex);
            if (-1 == ret)
            {
                throw new LedException("添加文本失败！");
            }
            return ret;
        }


        /// <summary>
        /// 添加RTF文件
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="RTF"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        public static int AddRTF(int CardNum,User_RTF RTF,int iProgramIndex)
        {
            int ret = User_AddRTF(CardNum, ref RTF, iProgramIndex);
            if (-1 == ret)
            {
                throw new LedException("添加rtf文件失败！");
            }
            return ret;
        }

        /// <summary>
        /// 添加RTF文件
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="rtfFile"></param>
        /// <param name="iX"></param>
        /// <param name="iY"></param>
        /// <param name="iHeight"></param>
        /// <param name="iWidth"></param>
        /// <param name="iProgramIndex"></param>
        /// <returns></returns>
        public static int AddRTF(int CardNum, string rtfFile, int iX, int iY, int iHeight, int iWidth, int iProgramIndex)
        {
            // The RTF file path is passed through as given; the library resolves it.
            User_RTF tempRTF = new User_RTF();
            tempRTF.strFileName = rtfFile;
            tempRTF.PartInfo.FrameColor = 0;   //画框颜色//
            tempRTF.PartInfo.iFrameMode = 0;   //边框流动方式//

            tempRTF.PartInfo.iHeight = iHeight; //文本区域高度
            tempRTF.PartInfo.iWidth = iWidth;   //文本区域宽度
            tempRTF.PartInfo.iX = iX;           //文本区域X坐标
            tempRTF.PartInfo.iY = iY;           //文本区域Y坐标

            tempRTF.MoveSet.bClear = false;          //动画方式：取消显示文本时清除边框区域//
            tempRTF.MoveSet.iActionSpeed = 0;        //动作速度//
            tempRTF.MoveSet.iActionType = 20;        //动作类型//
            tempRTF.MoveSet.iHoldTime = 20;          //停留时间//
            tempRTF.MoveSet.iClearActionType = 0;    //结束动作类型：0 无效果//
            tempRTF.MoveSet.iClearSpeed = 4;         //结束动作速度//
            tempRTF.MoveSet.iFrameTime = 20;         //边框时间//
            int ret = User_AddRTF(CardNum, ref tempRTF, iProgramIndex);
            if (-1 == ret)
            {
                throw new LedException("添加rtf文件失败！");
            }
            return ret;
        }

        /// <summary>
        /// 发送
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        public static bool SendToScreen(int CardNum)
        {
            // Pushes the programs built so far to the card; a false return becomes LedException.
            bool retValue = User_SendToScreen(CardNum);
            if (!retValue)
            {
                throw new LedException("发送节目失败！");
            }
            return retValue;
        }

        /// <summary>
        /// 开屏
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        public static bool OpenScreen(int CardNum)
        {
            bool retValue = User_OpenScreen(CardNum);
            if (!retValue)
            {
                throw new LedException("打开显示屏失败！");
            }
            return retValue;
        }

        /// <summary>
        /// 关屏
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        public static bool CloseScreen(int CardNum)
        {
            bool retValue = User_CloseScreen(CardNum);
            if (!retValue)
            {
                throw new LedException("关闭显示屏失败！");
            }
            return retValue;
        }

        /// <summary>
        /// 连接实时控制
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        public static bool RealtimeConnect(int CardNum)
        {
            if (!User_RealtimeConnect(CardNum))
            {
                throw new LedException("连接实时通信失败！");
            }
            return true;
        }

        /// <summary>
        /// 断开实时控制
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        public static bool RealtimeDisConnect(int CardNum)
        {
            if (!User_RealtimeDisConnect(CardNum))
            {
                throw new LedException("断开实时通信失败！");
            }
            return true;
        }

        /// <summary>
        /// 实时控制发送文本
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="strText"></param>
        /// <param name="iX"></param>
        /// <param name="iY"></param>
        /// <param name="iW"></param>
        /// <param name="iH"></param>
        /// <returns></returns>
        public static bool RealtimeSendText(int CardNum,string strText, int iX, int iY, int iW, int iH)
        {
            // Fixed 12-pt yellow 宋体 preset with zero row spacing. Use the overload below for other
            // fonts.
            User_FontSet FontInfo = new User_FontSet();
            FontInfo.bFontBold = false;       //白体//
            FontInfo.bFontItaic = false;      //非斜体//
            FontInfo.bFontUnderline = false;  //无下滑线//
            FontInfo.colorFont = Led2008.g_iYellow; //字体颜色//
            FontInfo.iFontSize = 12;          //字体大小//
            FontInfo.strFontName = "宋体"; //字体类型//

            FontInfo.iAlignStyle = 0;        //对齐方式//
            FontInfo.iVAlignerStyle = 0;     //垂直对齐方式//
            FontInfo.iRowSpace = 0;          //行间距//

            if (!User_RealtimeSendText(CardNum, iX, iY, iW, iH, strText, ref FontInfo))
            {
                throw new LedException("发送实时文本失败！");
            }
            return true;
        }

        /// <summary>
        /// 实时控制发送文本
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="strText"></param>
        /// <param name="iX"></param>
        /// <param name="iY"></param>
        /// <param name="iW"></param>
        /// <param name="iH"></param>
        /// <param name="FontInfo"></param>
        /// <returns></returns>
        public static bool RealtimeSendText(int CardNum,string strText, int iX, int iY, int iW, int iH,User_FontSet FontInfo)
        {
            if (!User_RealtimeSendText(CardNum, iX, iY, iW, iH, strText, ref FontInfo))
            {
                throw new LedException("发送实时文本失败！");
            }
            return true;
        }

        /// <summary>
        /// 设置亮度
        /// </summary>
        /// <param name="CardNum"></param>
        /// <param name="iLightDegreen"></param>
        /// <returns></returns>
        public static bool SetScreenLight(int CardNum,int iLightDegreen)
        {
            // The brightness value is passed through without a range check.
            if (!User_SetScreenLight(CardNum, iLightDegreen))
            {
                throw new LedException("亮度调节失败！");
            }
            return true;
        }

        /// <summary>
        /// 实时控制屏幕清除
        /// </summary>
        /// <param name="CardNum"></param>
        /// <returns></returns>
        public static bool RealtimeScreenClear(int CardNum)
        {
            if (!User_RealtimeScreenClear(CardNum))
            {
                throw new LedException("清屏失败！");
            }
            return true;
        }

        /// <summary>
        /// 系统调用需要时运行EQ2008ReloadEx 多个EQ2008_Dll.dll类库调用时
        /// </summary>
        /// <param name="pEQ2008_Dll_Set_Path"></param>
        public static void ReloadIniFile(string pEQ2008_Dll_Set_Path=null)
        {
            // Null, empty or whitespace paths fall back to EQ2008_Dll_Set.ini, which is relative
            // and so resolves against the process working directory.
            if (string.IsNullOrWhiteSpace(pEQ2008_Dll_Set_Path))
            {
                pEQ2008_Dll_Set_Path = "EQ2008_Dll_Set.ini";
            }
            try
            {
                User_ReloadIniFile(pEQ2008_Dll_Set_Path);
            }
            catch(Exception ex)
            {
                throw new LedException("重新加载" + pEQ2008_Dll_Set_Path + "文件失败！", ex);
            }
        } 
        #endregion
    }
}
