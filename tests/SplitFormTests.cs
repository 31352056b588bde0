using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PictureSplit
{
    // WinForms tests stay in one class: Mono hangs when they run in parallel.
    public class SplitFormTests
    {
        // 3 columns x 2 rows of 10x20 tiles, each its own colour.
        static Color TileColor(int row, int col)
        {
            return Color.FromArgb(255, col * 100, row * 200, 50);
        }

        // Runs Split_Form as Program does, pumping messages until 确定(O) is enabled.
        static string Split(string format, bool html)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string source = Path.Combine(dir, "src.png");
            string name = Path.Combine(dir, "o");
            using (Bitmap bp = new Bitmap(30, 40))
            {
                for (int x = 0; x < 30; x++)
                    for (int y = 0; y < 40; y++)
                        bp.SetPixel(x, y, TileColor(y / 20, x / 10));
                bp.Save(source, ImageFormat.Png);
            }

            Split_Form form = new Split_Form();
            form.SourceFileName = source;
            form.SaveFileName = name;
            form.WidthNumber = 3;
            form.HeightNumber = 2;
            form.WidthPixel = 10;
            form.HeightPixel = 20;
            form.SaveImageFormat = format;
            form.IsCreateHtml = html;
            form.Show();
            Control btnOK = form.Controls["btnOK"];
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!btnOK.Enabled && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(btnOK.Enabled, "split did not finish");
            Assert.StartsWith("分割完毕", form.Controls["lblMessage"].Text);
            form.Close();
            form.Dispose();
            return name;
        }

        [Fact]
        public void SplitSavesEachTileByRowAndColumn()
        {
            string name = Split("png", false);
            Assert.Equal(6, Directory.GetFiles(Path.GetDirectoryName(name), "o_*").Length);
            for (int row = 0; row < 2; row++)
                for (int col = 0; col < 3; col++)
                    using (Bitmap tile = new Bitmap(name + "_0" + row + "x0" + col + ".png"))
                    {
                        Assert.Equal(new Size(10, 20), tile.Size);
                        Assert.Equal(TileColor(row, col).ToArgb(), tile.GetPixel(5, 10).ToArgb());
                    }
            Assert.False(File.Exists(name + ".htm"));
        }

        [Fact]
        public void UnknownFormatKeySavesJpeg()
        {
            string name = Split("jpeg", false);
            using (Image tile = Image.FromFile(name + "_01x02.jpg"))
                Assert.Equal(ImageFormat.Jpeg.Guid, tile.RawFormat.Guid);
        }

        [Fact]
        public void HtmlPageReassemblesTilesBesideThemAndInProgramFolder()
        {
            string name = Split("png", true);
            string page = File.ReadAllText(name + ".htm");
            Assert.Equal(2, Regex.Matches(page, "<tr>").Count);
            Assert.Equal("o_00x00.png o_00x01.png o_00x02.png o_01x00.png o_01x01.png o_01x02.png",
                string.Join(" ", Regex.Matches(page, "src=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value)));

            string grid = File.ReadAllText(Path.Combine(Application.StartupPath, "temp.htm"));
            Assert.Contains("border=\"1\"", grid);
            Assert.Contains("src=\"" + name + "_01x02.png\"", grid);
        }
    }
}
