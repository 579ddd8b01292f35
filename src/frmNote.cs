/*
 * A modal dialog for a note card: a name box and a multi-line text box with a vertical scroll bar.
 * The caller sets CardName and NoteText before ShowDialog and reads both back when it returns OK.
 * The window title follows the name, both when CardName is set and on each edit to the name box.
 * Cancel closes the dialog with a Cancel result, and the caller then ignores its fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CardfileCE
{
	public class frmNote : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.TextBox tbCardName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TextBox tbNoteText;

		public frmNote()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.tbCardName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tbNoteText = new System.Windows.Forms.TextBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(80, 240);
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// cmdOK
			// 
			this.cmdOK.Location = new System.Drawing.Point(160, 240);
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// tbCardName
			// 
			this.tbCardName.Location = new System.Drawing.Point(96, 9);
			this.tbCardName.Size = new System.Drawing.Size(136, 26);
			this.tbCardName.Text = "";
			this.tbCardName.TextChanged += new System.EventHandler(this.tbCardName_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 9);
			this.label1.Size = new System.Drawing.Size(96, 20);
			this.label1.Text = "Card name:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Text = "Text:";
			// 
			// tbNoteText
			// 
			this.tbNoteText.Location = new System.Drawing.Point(8, 64);
			this.tbNoteText.Multiline = true;
			this.tbNoteText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbNoteText.Size = new System.Drawing.Size(224, 168);
			this.tbNoteText.Text = "";
			// 
			// frmNote
			// 
			this.Controls.Add(this.tbNoteText);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.tbCardName);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "Note";
		}
		#endregion

		public string CardName
		{
			get 
			{ 
				return tbCardName.Text; 
			}
			set 
			{ 
				tbCardName.Text = value; 
				// The title is set here as well, matching what the TextChanged handler does for
				// edits made in the box.
				this.Text = value;
			}
		}

		public string NoteText
		{
			get 
			{ 
				return tbNoteText.Text; 
			}
			set 
			{ 
				tbNoteText.Text = value; 
			}
		}

		private void tbCardName_TextChanged(object sender, System.EventArgs e)
		{
			// Keeps the window title equal to the name box on every change.
			this.Text = tbCardName.Text;		
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// ShowDialog returns this value, and only OK makes the caller copy the name and text
			// into the card.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
