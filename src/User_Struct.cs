using System.Runtime.InteropServices;

namespace JALMENO.LED
{
    // Structs handed to EQ2008_Dll.dll by reference. Sequential layout as the card library reads
    // them: bool fields go as its 4-byte BOOL and strings as char*.

    /// <summary>
    /// 区域位置与边框
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct User_PartInfo
    {
        /// <summary>
        /// These six ints take 24 bytes and sit inline in every area struct, so adding or moving a
        /// field here shifts every later offset the card library reads.
        /// </summary>
        public int iX;            //区域X坐标
        public int iY;            //区域Y坐标
        public int iWidth;        //区域宽度
        public int iHeight;       //区域高度
        public int iFrameMode;    //边框流动方式
        /// <summary>
        /// Led2008.g_iRed arrives as 0xFF, so red sits in the lowest byte of these color ints.
        /// </summary>
        public int FrameColor;    //画框颜色
    }

    /// <summary>
    /// 字体设置
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct User_FontSet
    {
        /// <summary>
        /// This is marshaled as an ANSI char*, so a font name with characters outside the system
        /// code page does not reach the card intact.
        /// </summary>
        public string strFontName;    //字体名称
        public int iFontSize;         //字体大小
        [MarshalAs(UnmanagedType.Bool)]
        public bool bFontBold;        //粗体
        [MarshalAs(UnmanagedType.Bool)]
        public bool bFontItaic;       //斜体
        [MarshalAs(UnmanagedType.Bool)]
        public bool bFontUnderline;   //下划线
        public int colorFont;         //字体颜色
        public int iAlignStyle;       //对齐方式
        public int iVAlignerStyle;    //垂直对齐方式
        public int iRowSpace;         //行间距
    }

    /// <summary>
    /// 动画设置
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct User_MoveSet
    {
        public int iActionType;       //动作类型
        public int iActionSpeed;      //动作速度
        [MarshalAs(UnmanagedType.Bool)]
        public bool bClear;           //清除边框
        public int iHoldTime;         //停留时间
        public int iClearSpeed;       //结束动作速度
        public int iClearActionType;  //结束动作类型
        public int iFrameTime;        //边框时间
    }

    /// <summary>
    /// 文本区域
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct User_Text
    {
        public string chContent;
        public User_PartInfo PartInfo;
        public int BkColor;
        public User_FontSet FontInfo;
        public User_MoveSet MoveSet;
    }

    /// <summary>
    /// 单行文本区域
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct User_SingleText
    {
        /// <summary>
        /// The layout is the same as User_Text, field for field.
        /// </summary>
        public string chContent;
        public User_PartInfo PartInfo;
        public int BkColor;
        public User_FontSet FontInfo;
        public User_MoveSet MoveSet;
    }

    /// <summary>
    /// RTF区域
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct User_RTF
    {
        /// <summary>
        /// A file that cannot be opened, including an unset name, makes AddRTF throw LedException.
        /// </summary>
        public string strFileName;
        public User_PartInfo PartInfo;
        public User_MoveSet MoveSet;
    }

    /// <summary>
    /// 图文区域
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct User_Bmp
    {
        /// <summary>
        /// The picture itself is passed to AddBmpZone or AddBmpZone2 with this struct, as a path or
        /// as a Bitmap.
        /// </summary>
        public User_PartInfo PartInfo;
    }

    /// <summary>
    /// 时间区域
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct User_DateTime
    {
        public User_PartInfo PartInfo;
    }

    /// <summary>
    /// 计时区域
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct User_Timer
    {
        public User_PartInfo PartInfo;
    }

    /// <summary>
    /// 温度区域
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct User_Temperature
    {
        public User_PartInfo PartInfo;
    }
}
