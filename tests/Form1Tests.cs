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
		/// <summary>
		/// Runs one step of the shown form and answers, in turn, each dialog that it opens: a path is
		/// chosen in the folder or file dialog, any other answer is the button clicked. A dialog left
		/// without an answer is closed. Returns what each message box said.
		/// </summary>
		private static List<string> Answer(Form1 form, Action step, params string[] answers)
		{
			List<string> said = new List<string>();
			Queue<string> queue = new Queue<string>(answers);
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += (sender, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
				if (dialog == null)
				{
					return;
				}
				FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				if (text != null)
				{
					said.Add((string)text.GetValue(dialog));
				}
				if (queue.Count == 0)
				{
					dialog.Close();
					return;
				}
				string answer = queue.Dequeue();
				if (Path.IsPathRooted(answer) && dialog.Text == "Browse For Folder")
				{
					form.FolderBrowserDialog1.SelectedPath = answer;
					answer = "OK";
				}
				else if (Path.IsPathRooted(answer))
				{
					dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = answer;
					answer = "Open";
				}
				dialog.Controls.OfType<Button>().First(b => b.Text == answer).PerformClick();
			};
			timer.Start();
			try
			{
				step();
			}
			finally
			{
				timer.Dispose();
			}
			Assert.Empty(queue);
			return said;
		}

		private static Form1 Open()
		{
			Form1 form = new Form1();
			form.Show();
			return form;
		}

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

		[Fact]
		public void GetValuesAddsThePositiveNumbersOfTheBoxes()
		{
			using (Form1 form = Open())
			{
				form.CreateBoxes();
				string[] values = { "5", "-3", "5", "5", "5", "5", "5", "5", "5", "0" };
				for (int i = 0; i < values.Length; i++)
				{
					form.Panel1.Controls["txtdynamic_" + i + "_mycntrl"].Text = values[i];
				}
				Assert.Equal(new[] { " The sum of the values is 40" }, Answer(form, () => form.GetValues(), "OK"));

				form.Panel1.Controls[0].Text = "";
				string notANumber = Assert.Throws<FormatException>(() => Convert.ToInt32("")).Message;
				Assert.Equal(new[] { notANumber }, Answer(form, () => form.GetValues(), "OK"));
			}
		}
	}
}
