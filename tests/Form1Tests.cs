using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsApplication3.Tests
{
	public class Form1Tests
	{
		[Fact]
		public void MainOpensTheToolWindow()
		{
			Form1 shown = null;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += (sender, e) =>
			{
				shown = Application.OpenForms.OfType<Form1>().FirstOrDefault();
				if (shown != null)
				{
					timer.Stop();
					shown.Close();
				}
			};
			timer.Start();
			Form1.Main();
			timer.Dispose();

			Assert.Equal("Polyglot [Cubed] Mod Tool", shown.Text);
			Assert.Equal(new Size(16, 16), shown.Icon.Size);
			Assert.Equal("Step 1: Get Old Files . . . ", shown.Button1.Text);
			Assert.Equal("Step 2: Replace Old Files", shown.Button3.Text);
			Assert.Equal("?", shown.Button4.Text);
		}
	}
}
