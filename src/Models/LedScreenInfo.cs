namespace JALMENO.LED.Models
{
    /// <summary>
    /// 显示方式
    /// </summary>
    public enum ShowType
    {
        Normal,
        WithFrame
    }

    /// <summary>
    /// One row of a screen: a text area on card CardNo, and an optional digit strip.
    /// </summary>
    public class LedScreenInfo
    {
        public int CardNo { get; set; }             //控制卡号
        public string Content { get; set; }         //显示内容
        public string LedNoContent { get; set; }    //数字图片内容
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool IsVertical { get; set; }        //竖排
        public bool IsMove { get; set; }            //滚动
        public ShowType ShowType { get; set; }
        public int FontSize { get; set; }           //字体大小
        public int FontColor { get; set; }          //字体颜色
    }
}
