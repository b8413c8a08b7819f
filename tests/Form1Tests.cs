/*
 * Tests drive Form1 through its real UI, answering each modal dialog from a Windows Forms timer
 * whose ticks run inside the dialog's own message loop while the tested step is blocked. Each test
 * builds temporary folders whose files hold a prefix plus their own name, so a copy can be checked
 * by reading the content back. Rows are found by their Tag, which holds the row number. Answer
 * returns the text of every message box, so tests can assert on warnings and results.
 */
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
			// Its Tick runs on the UI thread, so it keeps firing while step() waits in a modal
			// dialog.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += (sender, e) =>
			{
				// The first visible form other than the tested one is taken as the dialog; a tick
				// with none does nothing, so an answer waits for its dialog.
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
				if (dialog == null)
				{
					return;
				}
				// Only message-box forms have this private field, so folder and file dialogs add
				// nothing to the returned list.
				FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				if (text != null)
				{
					said.Add((string)text.GetValue(dialog));
				}
				// A dialog with no answer left is closed, so a step that opens more dialogs than
				// expected still returns instead of hanging.
				if (queue.Count == 0)
				{
					dialog.Close();
					return;
				}
				string answer = queue.Dequeue();
				// A rooted path goes to the form's own folder dialog through SelectedPath and is
				// confirmed with OK; any other rooted path is typed into the file dialog's
				// editable name box and confirmed with Open.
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
				// First throws when no button carries this text, so a wrong answer fails the test.
				dialog.Controls.OfType<Button>().First(b => b.Text == answer).PerformClick();
			};
			timer.Start();
			try
			{
				step();
			}
			finally
			{
				// Disposing in finally stops the timer even when the step throws.
				timer.Dispose();
			}
			// A leftover answer means the step opened fewer dialogs than the test expected.
			Assert.Empty(queue);
			return said;
		}

		private static string NewFolder(string content, params string[] files)
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			foreach (string file in files)
			{
				// The content is the prefix plus the name, for example "old a.txt".
				File.WriteAllText(Path.Combine(dir, file), content + file);
			}
			return dir;
		}

		private static Form1 Open()
		{
			Form1 form = new Form1();
			form.Show();
			return form;
		}

		/// <summary>The button of row n in Panel1, or the replacement box of row n in Panel2.</summary>
		private static Control Row(Control panel, int n)
		{
			// Single throws when no control, or more than one, has this row's Tag.
			return panel.Controls.Cast<Control>().Single(c => (string)c.Tag == n.ToString());
		}

		private static string FileName(Form1 form, int n)
		{
			// Row buttons read "n) name"; for "1) c.txt" and n = 1 the first 3 characters are
			// dropped, leaving "c.txt".
			return Row(form.Panel1, n).Text.Substring((n + ") ").Length);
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
			// Main blocks in the message loop until the timer closes the form it found.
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
				// Eight 5s give 40; -3 and 0 are left out of the sum.
				string[] values = { "5", "-3", "5", "5", "5", "5", "5", "5", "5", "0" };
				for (int i = 0; i < values.Length; i++)
				{
					form.Panel1.Controls["txtdynamic_" + i + "_mycntrl"].Text = values[i];
				}
				Assert.Equal(new[] { " The sum of the values is 40" }, Answer(form, () => form.GetValues(), "OK"));

				form.Panel1.Controls[0].Text = "";
				// The expected text comes from the same conversion of an empty string, so the test
				// does not depend on the wording of the runtime message.
				string notANumber = Assert.Throws<FormatException>(() => Convert.ToInt32("")).Message;
				Assert.Equal(new[] { notANumber }, Answer(form, () => form.GetValues(), "OK"));
			}
		}

		[Fact]
		public void StepOneListsEveryFileOfTheChosenFolder()
		{
			string dir = NewFolder("old ", "a.txt", "b.dat", "noext");
			string other = NewFolder("old ", "c.txt");
			using (Form1 form = Open())
			{
				// Cancel before any folder was chosen: nothing is said and nothing listed.
				Assert.Empty(Answer(form, () => form.Button1.PerformClick(), "Cancel"));
				Assert.Empty(form.Panel1.Controls);

				// With rows already listed, a warning comes first; "Yes" lets the folder dialog
				// open.
				Assert.StartsWith("All changes will be lost", Answer(form, () => form.Button1.PerformClick(), "Yes", dir).Single());
				Assert.Equal(dir, form.lblFolder.Text);
				// Each of the 3 rows has its button plus the path control placed just before it,
				// and one replacement box in Panel2 that starts with the original path.
				Assert.Equal(6, form.Panel1.Controls.Count);
				Assert.Equal(3, form.Panel2.Controls.Count);
				for (int n = 1; n <= 3; n++)
				{
					string path = Path.Combine(dir, FileName(form, n));
					Assert.Equal(path, form.Panel1.Controls[form.Panel1.Controls.IndexOf(Row(form.Panel1, n)) - 1].Text);
					Assert.Equal(path, Row(form.Panel2, n).Text);
				}
				// Names are sorted because the listing order of the folder is not assumed.
				Assert.Equal(new[] { "a.txt", "b.dat", "noext" }, new[] { 1, 2, 3 }.Select(n => FileName(form, n)).OrderBy(name => name));

				Answer(form, () => form.Button1.PerformClick(), "No");
				Assert.Equal(6, form.Panel1.Controls.Count);
				Assert.Equal(dir, form.lblFolder.Text);

				Answer(form, () => form.Button1.PerformClick(), "Yes", other);
				Assert.Equal(other, form.lblFolder.Text);
				Assert.Equal(2, form.Panel1.Controls.Count);
				Assert.Equal("1) c.txt", Row(form.Panel1, 1).Text);
				Assert.Equal(Path.Combine(other, "c.txt"), Row(form.Panel2, 1).Text);
			}
		}

		[Fact]
		public void ARowButtonChoosesTheReplacementOfItsRow()
		{
			string dir = NewFolder("old ", "a.txt", "b.txt", "c.txt");
			string replacement = Path.Combine(NewFolder("new ", "r.txt"), "r.txt");
			using (Form1 form = Open())
			{
				// With no rows listed no warning is shown, so the folder is the only answer.
				Answer(form, () => form.Button1.PerformClick(), dir);
				Answer(form, () => ((Button)Row(form.Panel1, 2)).PerformClick(), replacement);
				Assert.Equal(replacement, Row(form.Panel2, 2).Text);
				// A chosen replacement turns its box gray, while untouched rows stay black.
				Assert.Equal(Color.Gray, Row(form.Panel2, 2).BackColor);
				// A cancelled choice leaves its row unchanged.
				Answer(form, () => ((Button)Row(form.Panel1, 1)).PerformClick(), "Cancel");
				foreach (int n in new[] { 1, 3 })
				{
					Assert.Equal(Path.Combine(dir, FileName(form, n)), Row(form.Panel2, n).Text);
					Assert.Equal(Color.Black, Row(form.Panel2, n).BackColor);
				}
			}
		}

		[Fact]
		public void StepTwoCopiesEachReplacementOverItsOriginal()
		{
			string dir = NewFolder("old ", "a.txt", "b.txt", "c.txt");
			string replacements = NewFolder("new ", "a.txt", "b.txt", "c.txt");
			using (Form1 form = Open())
			{
				Answer(form, () => form.Button1.PerformClick(), dir);
				Action<int> choose = n => Answer(form, () => ((Button)Row(form.Panel1, n)).PerformClick(), Path.Combine(replacements, FileName(form, n)));
				Func<int, string> content = n => File.ReadAllText(Path.Combine(dir, FileName(form, n)));

				// Row 2 is left unchanged: it is skipped, and row 3 is still copied.
				choose(1);
				choose(3);
				// Index 0 is the confirmation warning, index 1 the count after "OK".
				Assert.Equal("2 files exchanged", Answer(form, () => form.Button3.PerformClick(), "Yes", "OK")[1]);
				Assert.Equal("new " + FileName(form, 1), content(1));
				Assert.Equal("old " + FileName(form, 2), content(2));
				Assert.Equal("new " + FileName(form, 3), content(3));

				choose(2);
				// Answering "No" to the warning copies nothing.
				Assert.StartsWith("THIS PROCESS IS NOT REVERSIBLE", Answer(form, () => form.Button3.PerformClick(), "No").Single());
				Assert.Equal("old " + FileName(form, 2), content(2));

				Assert.Equal("3 files exchanged", Answer(form, () => form.Button3.PerformClick(), "Yes", "OK")[1]);
				Assert.All(new[] { 1, 2, 3 }, n => Assert.Equal("new " + FileName(form, n), content(n)));
			}
		}

		[Fact]
		public void QuestionMarkShowsHowToUseTheTool()
		{
			using (Form1 form = Open())
			{
				Assert.StartsWith("How to use this tool", Answer(form, () => form.Button4.PerformClick(), "OK").Single());
			}
		}
	}
}
