using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ImageChanger.Tests
{
	/// <summary>
	/// The 設定 menu and the jobs of the ツール menu: batch convert, thumbnail sheet, cut and rename.
	/// </summary>
	public class ToolJobTests
	{
		private static Size SizeOf(string strPath)
		{
			using (Bitmap bmp = new Bitmap(strPath)) return bmp.Size;
		}

		[Fact]
		public void SettingsChangeAndOpeningTheMenuChecksEachCurrentChoice()
		{
			using (Session s = new Session())
			{
				MenuItem mnuSet = s.Form.Menu.MenuItems[1];
				foreach (int[] ia in new[] { new[] { 0, 1 }, new[] { 1, 5 }, new[] { 2, 1 }, new[] { 3, 1 }, new[] { 4, 1 }, new[] { 5, 8 } })
				{
					mnuSet.MenuItems[ia[0]].MenuItems[ia[1]].PerformClick();
				}
				mnuSet.MenuItems[6].PerformClick();
				typeof(MenuItem).GetMethod("OnPopup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(mnuSet, new object[] { EventArgs.Empty });
				Assert.Equal(new[] { "&25", "&200X150", "&BITMAP", "拡張子のみ(&E)", "降順(&D)", "右下(&9)" },
					mnuSet.MenuItems.Cast<MenuItem>().Take(6).Select(m => m.MenuItems.Cast<MenuItem>().Single(i => i.Checked).Text));
				Assert.False(mnuSet.MenuItems[6].Checked);
			}
		}

		[Fact]
		public void BatchConvertFitsTheMatchingFilesIntoTheOutputSizeWithoutEnlarging()
		{
			using (Session s = new Session())
			{
				string strWide = s.Image("ab1.jpg", 400, 300, Color.Gray);
				string strTall = s.Image("ab2.jpg", 300, 400, Color.Gray);
				string strSmall = s.Image("ab3.jpg", 100, 100, Color.Gray);
				string strOther = s.Image("xy.jpg", 400, 300, Color.Gray);
				s.Item(1, 1).MenuItems[5].PerformClick();
				s.Open(strWide);
				s.Click(s.Item(2, 0), Session.Press("OK"));
				Assert.Equal(new Size(200, 150), SizeOf(strWide));
				Assert.Equal(new Size(112, 150), SizeOf(strTall));
				Assert.Equal(new Size(100, 100), SizeOf(strSmall));
				Assert.Equal(new Size(400, 300), SizeOf(strOther));
				Assert.Equal(new Size(200, 150), s.Picture.Image.Size);
			}
		}

		[Fact]
		public void BatchConvertEnlargesOnceNoEnlargingIsOffAndWritesTheFormat()
		{
			using (Session s = new Session())
			{
				string strSmall = s.Image("ab3.jpg", 100, 100, Color.Gray);
				s.Item(1, 1).MenuItems[5].PerformClick();
				s.Item(1, 2).MenuItems[1].PerformClick();
				s.Item(1, 6).PerformClick();
				s.Open(strSmall);
				s.Click(s.Item(2, 0), Session.Press("OK"));
				Assert.Equal(new Size(150, 150), SizeOf(Path.Combine(s.Dir, "ab3.bmp")));
				Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(s.Dir, "ab3.bmp")), 0, 2));
			}
		}

		[Fact]
		public void ThumbnailSheetPlacesCellsFourAcrossInTheChosenOrderAndShowsIt()
		{
			using (Session s = new Session())
			{
				Color[] colors = { Color.Red, Color.Lime, Color.Blue, Color.Yellow, Color.Magenta };
				for (int i = 0; i < colors.Length; i++)
				{
					s.Image("ab" + i + ".jpg", 400, 300, colors[i]);
				}
				s.Item(1, 1).MenuItems[5].PerformClick();
				s.Item(1, 2).MenuItems[1].PerformClick();
				s.Item(1, 4).MenuItems[1].PerformClick();
				s.Open(Path.Combine(s.Dir, "ab0.jpg"));
				// A BITMAP sheet, then JPEG sheets of every .jpg, twice: the second leaves out the first.
				for (int iRun = 0; iRun < 3; iRun++)
				{
					if (iRun == 1)
					{
						s.Item(1, 2).MenuItems[0].PerformClick();
						s.Item(1, 3).MenuItems[1].PerformClick();
					}
					s.Click(s.Item(2, 1), Session.Press("OK"));
					Bitmap bmp = (Bitmap)s.Picture.Image;
					Assert.Equal(new Size(800, 300), bmp.Size);
					for (int i = 0; i < colors.Length; i++)
					{
						Color c = bmp.GetPixel(i % 4 * 200 + 100, i / 4 * 150 + 75);
						Color expected = colors[colors.Length - 1 - i];
						Assert.True(Math.Abs(c.R - expected.R) + Math.Abs(c.G - expected.G) + Math.Abs(c.B - expected.B) < 40, "run " + iRun + " cell " + i + ": " + c);
					}
					Assert.Equal(Path.Combine(s.Dir, iRun == 0 ? "sum.bmp" : "sum.jpg"), s.Form.Text);
				}
			}
		}

		[Fact]
		public void CutTakesTheOutputSizeAtEachOfTheNinePositions()
		{
			using (Session s = new Session())
			{
				// A 600x450 picture of nine 200x150 blocks, each its own colour, cut at 200X150.
				string strPath = Path.Combine(s.Dir, "grid.bmp");
				using (Bitmap grid = new Bitmap(600, 450))
				{
					for (int x = 0; x < 600; x++)
						for (int y = 0; y < 450; y++)
							grid.SetPixel(x, y, Color.FromArgb(x / 200 * 100, y / 150 * 100, 50));
					grid.Save(strPath, System.Drawing.Imaging.ImageFormat.Bmp);
				}
				s.Item(1, 1).MenuItems[5].PerformClick();
				s.Open(strPath);
				for (int iPos = 0; iPos < 9; iPos++)
				{
					s.Item(1, 5).MenuItems[iPos].PerformClick();
					s.Click(s.Item(2, 2));
					Bitmap bmp = (Bitmap)s.Picture.Image;
					Assert.Equal(new Size(200, 150), bmp.Size);
					Color expected = Color.FromArgb(iPos % 3 * 100, iPos / 3 * 100, 50);
					Assert.Equal(expected.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
					Assert.Equal(expected.ToArgb(), bmp.GetPixel(199, 149).ToArgb());
				}
			}
		}

		[Fact]
		public void ToolsWarnWithoutAnImageOrAFittingSize()
		{
			using (Session s = new Session())
			{
				s.Click(s.Item(2, 0), Session.Press("OK"));
				s.Click(s.Item(2, 1), Session.Press("OK"));
				s.Click(s.Item(2, 2), Session.Press("OK"));
				s.Open(s.Image("ab0.jpg", 600, 450, Color.Gray));
				s.Click(s.Item(2, 1), Session.Press("OK"));
				s.Click(s.Item(2, 2), Session.Press("OK"));
				s.Item(1, 1).MenuItems[4].PerformClick();
				s.Click(s.Item(2, 1), Session.Press("OK"));
				s.Click(s.Item(2, 2), Session.Press("OK"));
				Assert.Equal(new[] { "画像が読み込まれていません！", "画像ファイルが読み込まれていません！", "画像ファイルが読み込まれていません！",
					"出力サイズを[200X150]以下にしてください", "画像サイズを設定してください",
					"出力サイズを[200X150]以下にしてください", "切り取りサイズが元画像より大きい" }, s.Messages);
				Assert.Equal(new[] { Path.Combine(s.Dir, "ab0.jpg") }, Directory.GetFiles(s.Dir));
			}
		}

		[Fact]
		public void RenameNumbersTheFolderFilesInNameOrderAndShowsTheFirst()
		{
			using (Session s = new Session())
			{
				s.Image("c.jpg", 30, 20, Color.Red);
				s.Image("b.jpg", 30, 20, Color.Blue);
				s.Image("d.bmp", 30, 20, Color.Blue);
				s.Open(s.Image("a.jpg", 30, 20, Color.Lime));
				string[] saBoxes = null;
				s.Click(s.Item(2, 3), f =>
				{
					saBoxes = new[] { f.Controls["textBox1"].Text, f.Controls["textBox2"].Text, f.Controls["textBox3"].Text };
					f.Controls["textBox3"].Text = "photo";
					Session.Press("実行(E)")(f);
				});
				Assert.Equal(new[] { s.Dir, ".jpg", "a" }, saBoxes);
				Assert.Equal(new[] { "d.bmp", "photo001.jpg", "photo002.jpg", "photo003.jpg" }, Directory.GetFiles(s.Dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
				using (Bitmap bmp = new Bitmap(Path.Combine(s.Dir, "photo003.jpg")))
				{
					Assert.Equal(new Size(30, 20), bmp.Size);
					Assert.True(bmp.GetPixel(5, 5).R > 200);
				}
				Assert.Equal(Path.Combine(s.Dir, "photo001.jpg"), s.Form.Text);
				Assert.True(((Bitmap)s.Picture.Image).GetPixel(5, 5).G > 200);
			}
		}

		[Fact]
		public void RenameWithAnEmptyKeyWarnsAndRenamesNothing()
		{
			using (Session s = new Session())
			{
				s.Open(s.Image("photo1.jpg", 30, 20, Color.Gray));
				s.Click(s.Item(2, 3), f => { f.Controls["textBox3"].Text = ""; Session.Press("実行(E)")(f); }, Session.Press("OK"), Session.Press("キャンセル"));
				Assert.Equal(new[] { "キーを入力してください" }, s.Messages);
				Assert.Equal(new[] { Path.Combine(s.Dir, "photo1.jpg") }, Directory.GetFiles(s.Dir));
				// The picture freed for the rename is back: 画像クリア shows it again.
				s.Click("button12");
				Assert.Equal(new Size(30, 20), s.Picture.Image.Size);
			}
		}
	}
}
