using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ImageChanger.Tests
{
	/// <summary>
	/// The buttons and scroll bars of the main window, and the ヘルプ menu.
	/// </summary>
	public class ViewJobTests
	{
		[Fact]
		public void NextAndPreviousStepThroughTheSameExtensionAndWrapAtTheEnds()
		{
			using (Session s = new Session())
			{
				s.Image("ab0.jpg", 30, 20, Color.Gray);
				s.Image("ab1.jpg", 30, 20, Color.Gray);
				s.Image("ab2.jpg", 30, 20, Color.Gray);
				s.Image("ab3.bmp", 30, 20, Color.Gray);
				string[] files = Directory.GetFiles(s.Dir, "*.jpg");
				s.Open(files[2]);
				s.Click("button1");
				Assert.Equal(files[0], s.Form.Text);
				s.Click("button3");
				Assert.Equal(files[2], s.Form.Text);
				s.Click("button3");
				Assert.Equal(files[1], s.Form.Text);
			}
		}

		[Fact]
		public void SizeCycleStepsThroughTheFiveSizes()
		{
			using (Session s = new Session())
			{
				s.Open(s.Image("ab0.jpg", 300, 200, Color.Gray));
				foreach (Size size in new[] { new Size(1400, 1050), new Size(200, 150), new Size(640, 480), new Size(800, 600), new Size(1024, 768), new Size(1400, 1050) })
				{
					s.Click("button2");
					Assert.Equal(size, s.Picture.Image.Size);
				}
			}
		}

		[Fact]
		public void ColourButtonsShiftClampAndDisableAtTheEndsAndClearRestores()
		{
			using (Session s = new Session())
			{
				s.Open(s.Image("ab0.bmp", 20, 10, Color.FromArgb(200, 16, 100)));
				s.Click("button6");
				s.Click("button6");
				s.Click("button9");
				Assert.Equal(Color.FromArgb(255, 0, 100).ToArgb(), ((Bitmap)s.Picture.Image).GetPixel(3, 3).ToArgb());
				Assert.Equal(new[] { false, true, true, false, true, true, true, true },
					new[] { "button6", "button7", "button8", "button9", "button10", "button11", "button4", "button5" }.Select(n => s.Control<Button>(n).Enabled));
				Assert.Equal(new[] { "255", "255", "0", "0", "100", "100" },
					new[] { 2, 3, 4, 5, 6, 7 }.Select(i => s.Control<TextBox>("textBox" + i).Text));
				// Then each other button once: every one leaves its mark on the pixel.
				foreach (string strButton in new[] { "button4", "button5", "button10", "button11", "button7", "button8" })
				{
					s.Click(strButton);
				}
				Assert.Equal(Color.FromArgb(191, 32, 100).ToArgb(), ((Bitmap)s.Picture.Image).GetPixel(3, 3).ToArgb());
				s.Click("button12");
				Assert.Equal(Color.FromArgb(200, 16, 100).ToArgb(), ((Bitmap)s.Picture.Image).GetPixel(3, 3).ToArgb());
			}
		}

		[Fact]
		public void ScrollShowsTheHiddenPartOfALargeImage()
		{
			using (Session s = new Session())
			{
				// Red but for a blue band at the right and bottom edges.
				string strPath = Path.Combine(s.Dir, "big.bmp");
				using (Bitmap bmp = new Bitmap(1000, 800))
				{
					using (Graphics g = Graphics.FromImage(bmp))
					{
						g.Clear(Color.Red);
						g.FillRectangle(Brushes.Blue, 900, 0, 100, 800);
						g.FillRectangle(Brushes.Blue, 0, 700, 1000, 100);
					}
					bmp.Save(strPath, System.Drawing.Imaging.ImageFormat.Bmp);
				}
				s.Open(strPath);
				s.Form.ClientSize = new Size(670, 400);
				ScrollBar[] bars = { s.Control<HScrollBar>("hScrollBar1"), s.Control<VScrollBar>("vScrollBar1") };
				foreach (ScrollBar bar in bars)
				{
					bar.Value = bar.Maximum - bar.LargeChange + 1;
					typeof(ScrollBar).GetMethod("OnScroll", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
						.Invoke(bar, new object[] { new ScrollEventArgs(ScrollEventType.EndScroll, bar.Value) });
					Bitmap shown = (Bitmap)s.Picture.Image;
					Assert.Equal(s.Picture.Size, shown.Size);
					Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(0, 0).ToArgb());
					Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(shown.Width - 1, 0).ToArgb());
					Assert.Equal(bar == bars[1] ? Color.Blue.ToArgb() : Color.Red.ToArgb(), shown.GetPixel(0, shown.Height - 1).ToArgb());
				}
			}
		}

		[Fact]
		public void HelpOpensTheHelpFileBesideTheProgram()
		{
			using (Session s = new Session())
			{
				// Mono hands help files to the viewer that MONO_HELP_VIEWER names.
				string strArgs = Path.Combine(s.Dir, "args");
				Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", Script(s.Dir, "viewer", strArgs));
				try { s.Click(s.Item(3, 0)); }
				finally { Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null); }
				Assert.Equal("help.chm", Wait(strArgs));
				Assert.True(File.Exists(Path.Combine(Environment.CurrentDirectory, "help.chm")));
			}
		}

		[Fact]
		public void HomePageAsksTheBrowserForTheProgramsAddress()
		{
			using (Session s = new Session())
			{
				string strArgs = Path.Combine(s.Dir, "args");
				Script(s.Dir, "iexplore.exe", strArgs);
				string strPath = Environment.GetEnvironmentVariable("PATH");
				Environment.SetEnvironmentVariable("PATH", s.Dir + Path.PathSeparator + strPath);
				try { s.Click(s.Item(3, 1)); }
				finally { Environment.SetEnvironmentVariable("PATH", strPath); }
				Assert.Equal("http://www.imagetool.example", Wait(strArgs));
			}
		}

		[Fact]
		public void VersionShowsVersionAddressAndEmail()
		{
			using (Session s = new Session())
			{
				s.Click(s.Item(3, 2), Session.Press("OK"));
				Assert.Matches("^Version:[0-9.]+\nInternet:http://www.imagetool.example\nEmail:support@imagetool.example$", s.Messages.Single());
			}
		}

		/// <summary>A program that writes its arguments to a file.</summary>
		private static string Script(string strDir, string strName, string strArgs)
		{
			string strPath = Path.Combine(strDir, strName);
			File.WriteAllText(strPath, "#!/bin/sh\necho \"$@\" > '" + strArgs + ".tmp' && mv '" + strArgs + ".tmp' '" + strArgs + "'\n");
			System.Diagnostics.Process.Start("chmod", "+x " + strPath).WaitForExit();
			return strPath;
		}

		private static string Wait(string strPath)
		{
			for (int i = 0; i < 100 && !File.Exists(strPath); i++) System.Threading.Thread.Sleep(50);
			return File.ReadAllText(strPath).Trim();
		}
	}
}
