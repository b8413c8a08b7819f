/*
 * A Windows Forms tool that lists every file in a chosen folder, lets the user pick a substitute
 * file for each one, and then copies the substitutes over the originals. Step 1 (Button1_Click,
 * then StartMod) asks for a folder, empties both panels and calls GetFiles. GetFiles builds one
 * row per file: an original-path box and an edit button in Panel1, and a replacement-path box in
 * Panel2. ClickButton uses the numeric Tag shared by a row's button and replacement box to write
 * the chosen file into that box. Button3_Click pairs the two panels' text boxes by position and
 * copies each changed replacement onto its original.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;

namespace WindowsApplication3
{
	public class Form1 : System.Windows.Forms.Form
	{
		[AccessedThroughProperty("Button1")]
		private System.Windows.Forms.Button _Button1;
		[AccessedThroughProperty("FolderBrowserDialog1")]
		private System.Windows.Forms.FolderBrowserDialog _FolderBrowserDialog1;
		[AccessedThroughProperty("Panel1")]
		private System.Windows.Forms.Panel _Panel1;
		[AccessedThroughProperty("Button2")]
		private System.Windows.Forms.Button _Button2;
		[AccessedThroughProperty("Button3")]
		private System.Windows.Forms.Button _Button3;
		[AccessedThroughProperty("Panel2")]
		private System.Windows.Forms.Panel _Panel2;
		[AccessedThroughProperty("OpenFileDialog1")]
		private System.Windows.Forms.OpenFileDialog _OpenFileDialog1;
		[AccessedThroughProperty("lblFolder")]
		private System.Windows.Forms.Label _lblFolder;
		[AccessedThroughProperty("Button4")]
		private System.Windows.Forms.Button _Button4;

		private System.ComponentModel.IContainer components;


		/// <summary>
		/// These two fields hold only the most recently created boxes; the boxes for every row live
		/// in the panels' Controls collections.
		/// </summary>
		private System.Windows.Forms.TextBox Txtdynamic;
		private System.Windows.Forms.TextBox txtBoxReplace;
		private System.Windows.Forms.Button btnDynamic;
		private int intcount;
		/// <summary>
		/// GetFiles resets this to 0 and adds one per file, so after a listing it equals the file
		/// count and the Tag of the last row. Button3_Click sizes its path array from it.
		/// </summary>
		internal int inttxtcnt = 10;
		/// <summary>
		/// Once set, a later Step 1 asks for confirmation before it discards the current rows.
		/// </summary>
		private bool bDoneOnce = false;
		/// <summary>
		/// Holds the folder chosen in Step 1, which GetFiles reads.
		/// </summary>
		private string strReadDir = "";


		[STAThread]
		public static void Main() 
		{
			System.Windows.Forms.Application.Run(new Form1());
		}

		public Form1()
		{
			Load += new System.EventHandler(Form1_Load);
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so the null check is what lets Dispose
			// run here.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Assigning this property moves the Click handler from the old button to the new one. The
		/// assignment in InitializeComponent is what wires up Button1_Click, and the same pattern
		/// wires Button3 and Button4. Synchronized makes the setter lock on the form instance.
		/// </summary>
		internal virtual System.Windows.Forms.Button Button1
		{
			get
			{
				return _Button1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_Button1 != null)
				{
					_Button1.Click -= Button1_Click;
				}
				_Button1 = value;
				if (_Button1 != null)
				{
					_Button1.Click += Button1_Click;
				}
			}
		}

		internal virtual System.Windows.Forms.FolderBrowserDialog FolderBrowserDialog1
		{
			get
			{
				return _FolderBrowserDialog1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_FolderBrowserDialog1 != null)
				{
					_FolderBrowserDialog1.HelpRequest -= FolderBrowserDialog1_HelpRequest;
				}
				_FolderBrowserDialog1 = value;
				if (_FolderBrowserDialog1 != null)
				{
					_FolderBrowserDialog1.HelpRequest += FolderBrowserDialog1_HelpRequest;
				}
			}
		}

		internal virtual System.Windows.Forms.Panel Panel1
		{
			get
			{
				return _Panel1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Panel1 = value;
			}
		}

		internal virtual System.Windows.Forms.Button Button2
		{
			get
			{
				return _Button2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Button2 = value;
			}
		}

		internal virtual System.Windows.Forms.Button Button3
		{
			get
			{
				return _Button3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_Button3 != null)
				{
					_Button3.Click -= Button3_Click;
				}
				_Button3 = value;
				if (_Button3 != null)
				{
					_Button3.Click += Button3_Click;
				}
			}
		}

		internal virtual System.Windows.Forms.Panel Panel2
		{
			get
			{
				return _Panel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Panel2 = value;
			}
		}

		internal virtual System.Windows.Forms.OpenFileDialog OpenFileDialog1
		{
			get
			{
				return _OpenFileDialog1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_OpenFileDialog1 = value;
			}
		}

		internal virtual System.Windows.Forms.Label lblFolder
		{
			get
			{
				return _lblFolder;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblFolder = value;
			}
		}

		internal virtual System.Windows.Forms.Button Button4
		{
			get
			{
				return _Button4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_Button4 != null)
				{
					_Button4.Click -= Button4_Click;
				}
				_Button4 = value;
				if (_Button4 != null)
				{
					_Button4.Click += Button4_Click;
				}
			}
		}

		/// <summary>
		/// Button2 is created hidden and has no handler. Panel1 is anchored on all four sides, so
		/// it grows with the window, while Panel2 stays pinned to the right edge.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.Button1 = new System.Windows.Forms.Button();
			this.FolderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.Panel1 = new System.Windows.Forms.Panel();
			this.Button2 = new System.Windows.Forms.Button();
			this.Button3 = new System.Windows.Forms.Button();
			this.Panel2 = new System.Windows.Forms.Panel();
			this.OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.lblFolder = new System.Windows.Forms.Label();
			this.Button4 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Button1
			// 
			this.Button1.Location = new System.Drawing.Point(24, 16);
			this.Button1.Name = "Button1";
			this.Button1.Size = new System.Drawing.Size(224, 24);
			this.Button1.TabIndex = 1;
			this.Button1.Text = "Step 1: Get Old Files . . . ";
			// 
			// Panel1
			// 
			this.Panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.Panel1.AutoScroll = true;
			this.Panel1.Location = new System.Drawing.Point(16, 80);
			this.Panel1.Name = "Panel1";
			this.Panel1.Size = new System.Drawing.Size(496, 616);
			this.Panel1.TabIndex = 2;
			// 
			// Button2
			// 
			this.Button2.Location = new System.Drawing.Point(368, 400);
			this.Button2.Name = "Button2";
			this.Button2.Size = new System.Drawing.Size(120, 24);
			this.Button2.TabIndex = 4;
			this.Button2.Text = "Backup";
			this.Button2.Visible = false;
			//
			// Button3
			// 
			this.Button3.Location = new System.Drawing.Point(272, 16);
			this.Button3.Name = "Button3";
			this.Button3.Size = new System.Drawing.Size(168, 24);
			this.Button3.TabIndex = 5;
			this.Button3.Text = "Step 2: Replace Old Files";
			// 
			// Panel2
			// 
			this.Panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.Panel2.AutoScroll = true;
			this.Panel2.Location = new System.Drawing.Point(584, 80);
			this.Panel2.Name = "Panel2";
			this.Panel2.Size = new System.Drawing.Size(368, 616);
			this.Panel2.TabIndex = 6;
			// 
			// lblFolder
			// 
			this.lblFolder.Location = new System.Drawing.Point(24, 48);
			this.lblFolder.Name = "lblFolder";
			this.lblFolder.Size = new System.Drawing.Size(920, 24);
			this.lblFolder.TabIndex = 7;
			// 
			// Button4
			// 
			this.Button4.Location = new System.Drawing.Point(904, 16);
			this.Button4.Name = "Button4";
			this.Button4.Size = new System.Drawing.Size(56, 24);
			this.Button4.TabIndex = 8;
			this.Button4.Text = "?";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(1016, 734);
			this.Controls.Add(this.Button4);
			this.Controls.Add(this.lblFolder);
			this.Controls.Add(this.Panel2);
			this.Controls.Add(this.Button3);
			this.Controls.Add(this.Button2);
			this.Controls.Add(this.Panel1);
			this.Controls.Add(this.Button1);
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.MinimumSize = new System.Drawing.Size(200, 200);
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Polyglot [Cubed] Mod Tool";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);

		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
		}

		private void FolderBrowserDialog1_HelpRequest(object sender, System.EventArgs e)
		{
		}

		public void Button1_Click(object sender, System.EventArgs e)
		{
			// A second run asks first, because the rows it would discard may hold chosen
			// replacements.
			if (bDoneOnce)
			{
				MsgBoxResult response = Interaction.MsgBox("All changes will be lost if you contine. Are you sure you want to continue?", MsgBoxStyle.YesNo, "Confirm restart mod");
				if (response == MsgBoxResult.No)
				{
					//Do nothing which = Just cancel operation
					return;
				}
				else
				{
					StartMod();
				}
			}
			else
			{
				StartMod();
			}

		}

		private void StartMod()
		{
			// The flag is set before the dialog is shown, so even a cancelled first dialog makes
			// the next Step 1 ask for confirmation.
			bDoneOnce = true;
			// A cancelled dialog keeps the current listing and its choices.
			if (this.FolderBrowserDialog1.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// Both panels are emptied before a new folder is listed, so rows from the previous
			// folder cannot pair with the new ones. The old rows are disposed to free their handles.
			for (int n = this.Panel1.Controls.Count - 1; n >= 0; n--)
			{
				// The loop counts down because disposing a child removes it from its parent's
				// collection, and counting down keeps the remaining indices valid.
				this.Panel1.Controls[n].Dispose();
			}
			for (int n = this.Panel2.Controls.Count - 1; n >= 0; n--)
			{
				this.Panel2.Controls[n].Dispose();
			}
			this.Panel1.Controls.Clear();
			this.Panel2.Controls.Clear();
			// This must be set before GetFiles, which builds its listing from strReadDir.
			strReadDir = this.FolderBrowserDialog1.SelectedPath;
			this.GetFiles();
			this.lblFolder.Text = FolderBrowserDialog1.SelectedPath;
		}
		private void BackupDir()
		{
			DirectoryInfo eDir = new DirectoryInfo(strReadDir);
			// Files
			FileInfo[] eFiles;
			eFiles = eDir.GetFiles("*.mp3");
			int FilePosX = 0;
			int FilePosY = 0;
		}

		public object CreateBoxes()
		{
			try
			{
				for (intcount = 0; intcount <= (inttxtcnt - 1); intcount++)
				{

					this.Txtdynamic = new TextBox();
					this.Txtdynamic.AutoSize = true;
					this.Txtdynamic.Font = new System.Drawing.Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
					this.Txtdynamic.Name = "txtdynamic_" + intcount + "_mycntrl";

					this.Panel1.Controls.Add(this.Txtdynamic);
				}
			}
			catch (System.Exception ex)
			{
				Interaction.MsgBox(ex.Message);
			}
			return null;
		}
		public object GetValues()
		{
			int txtvalue = 0;

			try
			{

				for (intcount = 0; intcount <= (inttxtcnt - 1); intcount++)
				{
					if (this.Panel1.Controls[intcount].Name == "txtdynamic_" + intcount + "_mycntrl")
					{
						if (Convert.ToInt32(this.Panel1.Controls[intcount].Text) > 0)
						{
							txtvalue = txtvalue + Convert.ToInt32(this.Panel1.Controls[intcount].Text);
						}
					}
				}
				Interaction.MsgBox(" The sum of the values is " + txtvalue);

			}

			catch (System.Exception ex)
			{
				Interaction.MsgBox(ex.Message);
			}
			return null;
		}


		/// <summary>
		/// The listing covers only the folder's top level. Each file gets a row 20 px below the
		/// previous one, starting at y = 20, so the third file sits at Top = 60. If the folder
		/// cannot be read, the outer catch shows the message and the panels stay empty.
		/// </summary>
		public object GetFiles()
		{
			DirectoryInfo Dir;
			FileInfo[] Files;
			int FilePosX, FilePosY;
			string strFileDir;
			Button btnEdit;


			//Alter the filter if you want to receive egt files, mp3 or just all



			try
			{
				strFileDir = "";
				Dir = new DirectoryInfo(strReadDir);

				Files = Dir.GetFiles("*.*");
				FilePosX = 0;
				FilePosY = 0;

				inttxtcnt = 0;
				this.intcount = 0;

				foreach (FileInfo eFile in Files)
				{
					// The counter is bumped before the row is built, so numbering and Tags start
					// at 1, and a row that fails part-way still uses up its number. The inner
					// catch reports that row's error and moves on to the next file.
					inttxtcnt = inttxtcnt + 1;
					this.intcount = this.intcount + 1;
					try
					{
						FilePosY = FilePosY + 20;
						this.Txtdynamic = new TextBox();
						this.Txtdynamic.AutoSize = true;
						this.Txtdynamic.Font = new System.Drawing.Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
						this.Txtdynamic.Name = "txtdynamic_" + inttxtcnt + "_mycntrl";
						// Widths follow the form's current width. For a form 1016 px wide, the
						// original box is 203 px wide, the edit button starts at 228 and is 353 px
						// wide, and the replacement box is 508 px wide.
						this.Txtdynamic.Width = (int)Math.Round(this.Width / 5.0);
						this.Txtdynamic.Text = eFile.FullName;
						this.Txtdynamic.BackColor = System.Drawing.Color.Black;
						this.Txtdynamic.ForeColor = System.Drawing.Color.White;
						this.Txtdynamic.Top = FilePosY;
						this.Txtdynamic.Left = FilePosX;

						this.Panel1.Controls.Add(this.Txtdynamic);

						this.txtBoxReplace = new TextBox();
						this.txtBoxReplace.AutoSize = true;
						this.txtBoxReplace.Font = new System.Drawing.Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
						// Both boxes of a row share this Name. Later matching uses Tag and
						// position, not Name.
						this.txtBoxReplace.Name = "txtdynamic_" + inttxtcnt + "_mycntrl";
						this.txtBoxReplace.Width = (int)Math.Round(this.Width / 2.0);
						// The replacement starts as the original path, so Step 2 skips an unchanged
						// row.
						this.txtBoxReplace.Text = eFile.FullName;
						this.txtBoxReplace.BackColor = System.Drawing.Color.Black;
						this.txtBoxReplace.ForeColor = System.Drawing.Color.White;
						this.txtBoxReplace.Top = FilePosY;
						this.txtBoxReplace.Left = FilePosX;
						// This Tag matches the edit button's Tag, which is how ClickButton finds
						// the box to update.
						this.txtBoxReplace.Tag = inttxtcnt.ToString();

						this.Panel2.Controls.Add(this.txtBoxReplace);

						btnEdit = new Button();
						btnEdit.Top = FilePosY;
						btnEdit.Left = this.Txtdynamic.Width + 25;
						btnEdit.Top = this.Txtdynamic.Top;
						btnEdit.Width = (int)Math.Round(150 + this.Width / 5.0);
						btnEdit.TextAlign = ContentAlignment.MiddleLeft;

						btnEdit.TabIndex = inttxtcnt;
						btnEdit.Text = inttxtcnt + ") " + eFile.Name;
						btnEdit.Tag = inttxtcnt.ToString();
						btnEdit.Click += ClickButton;

						this.Panel1.Controls.Add(btnEdit);
					}
					catch (System.Exception ex)
					{
						Interaction.MsgBox(ex.Message);
					}
				}

			}
			catch (System.Exception ex)
			{
				Interaction.MsgBox(ex.Message);
			}
			return null;
		}

		private void ClickButton(object sender, System.EventArgs e)
		{
			// A cancelled dialog leaves the row as it was.
			if (this.OpenFileDialog1.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			Button btnTemp;
			btnTemp = (Button)sender;
			// The Tag is the row number stored as a string by GetFiles.
			int iTag = Convert.ToInt32(btnTemp.Tag.ToString());
				

			foreach (Control c in Controls)
			{
				if (c.Name == "Panel2")
				{
					foreach (Control cTxtboxes in c.Controls)
					{
						// Only Panel2 boxes carry Tags, so only the replacement box of the clicked
						// row matches. Its gray background marks the row as changed.
						if (Convert.ToInt32(cTxtboxes.Tag) == iTag)
						{
							cTxtboxes.Text = OpenFileDialog1.FileName;
							cTxtboxes.BackColor = System.Drawing.Color.Gray;
							} 
					}
				}
			}
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			int i = 0;
			int ii = 0;
			int exchanged = 0;
			MsgBoxResult response;
			// Both indices start at 1, so slot 0 of arrFiles stays empty. The array length of
			// inttxtcnt + 2 leaves slots 1 to inttxtcnt + 1. With 3 files, the length is 5 and
			// slots 1 to 3 are filled.
			i = 1;
			ii = 1;
			response = Interaction.MsgBox("THIS PROCESS IS NOT REVERSIBLE. Are you sure you want to continue?", MsgBoxStyle.YesNo, "Confirm restart mod");

			if (response == MsgBoxResult.No)
			{
				//Do nothing which = Just cancel operation
			}
			else
			{

				try
				{
					string[] arrFiles;
					arrFiles = new string[(inttxtcnt + 1) + 1];

					//Do the old files first and get the math done
					foreach (Control c in Controls)
					{
						if (c.Name == "Panel1")
						{
							foreach (Control cTxtboxes in c.Controls)
							{
								// Panel1 also holds the edit buttons, so only its text boxes are
								// collected. Controls keeps the order in which they were added, so
								// the k-th original box lines up with the k-th Panel2 box.
								if (cTxtboxes is TextBox)
								{
									arrFiles[i] = cTxtboxes.Text;
									i = i + 1;
								}
							}
						}
					}

					try
					{
						foreach (Control c in Controls)
						{
							if (c.Name == "Panel2")
							{
								foreach (Control cTxtboxes in c.Controls)
								{
									// The overwrite flag replaces each original in place. An
									// unchanged row still holds its original path and is skipped,
									// as a file cannot be copied onto itself. The first failing
									// copy ends the whole loop, so later pairs are left untouched.
									if (cTxtboxes.Text != arrFiles[ii])
									{
										// The replacement is the source and the original path is
										// the destination.
										File.Copy(cTxtboxes.Text, arrFiles[ii], true);
										exchanged = exchanged + 1;
									}
									ii = ii + 1;
								}
							}
						}
					}
					catch (System.Exception copyEx)
					{
						Interaction.MsgBox(copyEx.Message);
					}
				}
				catch (System.Exception ex)
				{
					// This outer handler reports errors from collecting the original paths. Copy
					// errors are caught and reported by the inner handler.
					Interaction.MsgBox(ex.Message + "\r\n" + "Please make sure you have changed each file", MsgBoxStyle.Critical, "File error");
				}
				// exchanged is bumped only after a successful copy, so it is the number of files
				// actually copied, even after an error.
				Interaction.MsgBox(exchanged + " files exchanged", MsgBoxStyle.Information, "Mod complete");
			}
		}

		private void Button4_Click(object sender, System.EventArgs e)
		{
			// Shows the usage steps; it is wired to the "?" button through the Button4 property.
			Interaction.MsgBox("How to use this tool\r\n1.Choose the folder you want to modify\r\n2.Click the button to the right of the file you are substituting\r\n3. When you have substituted all images or sound files (with the same file type), click the Replace Old Files button\r\nYour old data will be replaced with the new data, so be careful!\r\n\r\n\r\nFor more information visit modtool.example", MsgBoxStyle.MsgBoxHelp, "About this program");
		}

	}
}
