/*
 * Carries drawing option flags, a font name and a scale, and provides writeLog, which appends
 * UTF-8 text to a log file named by the current day.
 */
using System.IO;
using System.Text;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 处理绘图配置信息
    /// </summary>
    public class SetOptionParam
    {
        /// <summary>
        /// 说明:写日志
        /// </summary>
        public void writeLog(string conTxt)
        {
            FileStream logFile = null;
            try
            {
                // The file name holds the date in yyyyMMdd form, so there is one log per calendar
                // day. OpenOrCreate keeps the existing content.
                logFile = new FileStream("C:\\Log_" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt", FileMode.OpenOrCreate);
                byte[] bConTxt = Encoding.GetEncoding("utf-8").GetBytes(conTxt);
                // Seeking to the end makes the write append; without it the stream starts at
                // position 0 and the new bytes overwrite earlier text.
                logFile.Seek(logFile.Length, SeekOrigin.Begin);
                // No line break is added, so callers must end their text with one to keep entries
                // apart.
                logFile.Write(bConTxt, 0, bConTxt.Length);
                logFile.Flush();
                logFile.Close();
            }
            catch
            {
                // Any failure is swallowed, and the stream is closed if it was opened; the caller
                // gets no signal either way.
                if (logFile != null)
                {
                    logFile.Close();
                }
            }
        }
        /// <summary>
        /// 是否设置成功
        /// </summary>
        public bool IsSet { get; set; }
        /// <summary>
        /// 是否双向绘图
        /// </summary>
        public bool IsFirstSpeed { get; set; }
        /// <summary>
        /// 是否绘制面积填充
        /// </summary>
        public bool IsFill { get; set; }
        /// <summary>
        /// 是否按线宽显示
        /// </summary>
        public bool IsDisplayLineWidth { get; set; }
        /// <summary>
        /// 是否透明显示填充
        /// </summary>
        public bool IsTransparent { get; set; }
        /// <summary>
        /// 字体
        /// </summary>
        public string FontName { get; set; }
        /// <summary>
        /// 绘图比例
        /// </summary>
        public double HeightScale { get; set; }
        public bool IsMearsureAreaRealValue { get; set; }
    }
}
