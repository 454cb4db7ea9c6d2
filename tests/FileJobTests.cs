using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ImageChanger.Tests
{
	/// <summary>
	/// Start and the jobs of the ファイル menu: open, Base64 open, overwrite save, save as, exit.
	/// </summary>
	public class FileJobTests
	{
		[Fact]
		public void StartShowsTheWindowWithItsIconMenusAndButtons()
		{
			using (Session s = new Session())
			{
				Assert.NotNull(s.Form.Icon);
				Assert.Equal(new[] { "ファイル(&F)", "設定(&S)", "ツール(&T)", "ヘルプ(&H)" }, s.Form.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
				Assert.Equal("次の画像(&N)", s.Control<Button>("button1").Text);
				Assert.True(s.Picture.Visible);
			}
		}

		[Fact]
		public void OpenShowsThePictureItsSizeAndPath()
		{
			using (Session s = new Session())
			{
				string strPath = s.Image("ab0.jpg", 300, 200, Color.Gray);
				s.Control<Button>("button4").Enabled = false;
				s.Open(strPath);
				Assert.Equal(new Size(300, 200), s.Picture.Image.Size);
				Assert.Equal("サイズ：300X200 JPEG保存時画像品質：75%", s.Info);
				Assert.Equal(strPath, s.Form.Text);
				Assert.True(s.Control<Button>("button4").Enabled);
				Assert.Equal("0", s.Control<TextBox>("textBox7").Text);
			}
		}

		[Fact]
		public void Base64OpenWritesTheDecodedImageBesideTheTextAndShowsIt()
		{
			using (Session s = new Session())
			{
				string strText = Path.Combine(s.Dir, "pic.txt");
				File.WriteAllText(strText, Convert.ToBase64String(File.ReadAllBytes(s.Image("src.jpg", 120, 90, Color.Red)), Base64FormattingOptions.InsertLineBreaks));
				s.Click(s.Item(0, 1), Session.FileName(strText));
				Assert.True(File.Exists(Path.Combine(s.Dir, "pic.JPG")));
				Assert.Equal(new Size(120, 90), s.Picture.Image.Size);
				Assert.Equal(Path.Combine(s.Dir, "pic.JPG"), s.Form.Text);
			}
		}

		[Fact]
		public void Base64OpenOfTextThatIsNotBase64ShowsAMessage()
		{
			using (Session s = new Session())
			{
				string strText = Path.Combine(s.Dir, "bad.txt");
				File.WriteAllText(strText, "not base64!");
				s.Click(s.Item(0, 1), Session.FileName(strText), Session.Press("OK"));
				Assert.Equal("Base 64 string length is not 4 or is not an even multiple of 4.", s.Messages.Single());
				Assert.Null(s.Picture.Image);
			}
		}

		[Fact]
		public void OverwriteSaveWritesTheEditedImageOverTheFileInItsFolder()
		{
			using (Session s = new Session())
			{
				string strPath = s.Image("ab0.jpg", 64, 48, Color.FromArgb(200, 200, 200));
				s.Open(strPath);
				s.Click("button5");
				s.Click(s.Item(0, 2), Session.Press("Yes"));
				Assert.Equal("上書き保存してよろしいですか？", s.Messages.Single());
				Assert.Equal(new[] { strPath }, Directory.GetFiles(s.Dir));
				using (Bitmap bmp = new Bitmap(strPath))
				{
					Assert.InRange(bmp.GetPixel(10, 10).R, 160, 176);
				}
			}
		}

		[Fact]
		public void SaveAsWritesUnderTheChosenNameAndShowsIt()
		{
			using (Session s = new Session())
			{
				s.Click(s.Item(0, 3), Session.Press("OK"));
				Assert.Equal("画像が読み込まれていません！", s.Messages.Single());
				s.Open(s.Image("ab0.jpg", 64, 48, Color.Gray));
				string strCopy = Path.Combine(s.Dir, "copy.jpg");
				s.Click(s.Item(0, 3), Session.FileName(strCopy));
				Assert.True(File.Exists(strCopy));
				Assert.Equal(strCopy, s.Form.Text);
			}
		}

		[Fact]
		public void ExitEndsTheProgram()
		{
			// Exit ends the message loop of its thread, so the program runs on one of its own, as Main runs it.
			Thread thread = new Thread(() =>
			{
				ImageChanger form = new ImageChanger();
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
				timer.Tick += delegate { timer.Stop(); form.Menu.MenuItems[0].MenuItems[4].PerformClick(); };
				timer.Start();
				Application.Run(form);
			});
			thread.IsBackground = true;
			thread.Start();
			Assert.True(thread.Join(10000));
		}
	}
}
