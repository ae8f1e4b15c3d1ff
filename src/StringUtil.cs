/*
 * Maps half-width ASCII text to full-width characters.
 */
namespace JALMENO.LED
{
    public class StringUtil
    {
        /// <summary>
        /// 半角转全角
        /// </summary>
        /// <param name="input">字符串</param>
        /// <returns></returns>
        public static string ToSBC(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 32)
                {
                    c[i] = (char)12288;
                }
                else if (c[i] > 32 && c[i] < 127)
                {
                    // Codes 33 to 126 shift by 65248, so 'A' (65) becomes 65313; the space needs
                    // its own case because its full-width form, 12288, lies outside that shift.
                    c[i] = (char)(c[i] + 65248);
                }
            }
            return new string(c);
        }
    }
}
