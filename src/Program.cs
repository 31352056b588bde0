using System;
using System.Windows.Forms;

namespace PictureSplit
{
    /// <summary>
    /// 程序入口
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 参数: 原始图片 保存文件名 列数 行数 宽度 高度 格式 [html]
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Split_Form splitForm = new Split_Form();
            splitForm.SourceFileName = args[0];
            splitForm.SaveFileName = args[1];
            splitForm.WidthNumber = int.Parse(args[2]);
            splitForm.HeightNumber = int.Parse(args[3]);
            splitForm.WidthPixel = int.Parse(args[4]);
            splitForm.HeightPixel = int.Parse(args[5]);
            splitForm.SaveImageFormat = args[6];
            splitForm.IsCreateHtml = args.Length > 7 && args[7] == "html";
            Application.Run(splitForm);
        }
    }
}
