/*
 * A dialog that edits the Name, Author and Comments of a PropType in three text boxes. The caller
 * assigns Props to fill the boxes, shows the form, and after OK reads Props back to get the edited
 * text. OK and Cancel set DialogResult and close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CardfileCE
{
	/// <summary>
	/// Summary description for frmProps.
	/// </summary>
	public class frmProps : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbAuthor;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TextBox tbComments;
		/// <summary>
		/// Must hold a non-null object before Props is read, because the getter writes into it.
		/// </summary>
		private PropType _props = null;

		public frmProps()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.tbName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbAuthor = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tbComments = new System.Windows.Forms.TextBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();

			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Text = "Deck name:";
			this.tbName.Location = new System.Drawing.Point(104, 8);
			this.tbName.Size = new System.Drawing.Size(128, 26);
			this.tbName.Text = "";
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Text = "Author:";
			this.tbAuthor.Location = new System.Drawing.Point(104, 40);
			this.tbAuthor.Size = new System.Drawing.Size(128, 26);
			this.tbAuthor.Text = "";
			this.label3.Location = new System.Drawing.Point(8, 72);
			this.label3.Text = "Comments:";
			this.tbComments.Location = new System.Drawing.Point(8, 96);
			this.tbComments.Multiline = true;
			this.tbComments.ScrollBars = ScrollBars.Vertical;
			this.tbComments.Size = new System.Drawing.Size(224, 136);
			this.tbComments.Text = "";
			this.cmdOK.Location = new System.Drawing.Point(160, 240);
			this.cmdOK.Text = "&OK";
			this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
			this.cmdCancel.Location = new System.Drawing.Point(80, 240);
			this.cmdCancel.Text = "&Cancel";
			this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);

			this.Controls.Add(cmdCancel);
			this.Controls.Add(cmdOK);
			this.Controls.Add(tbComments);
			this.Controls.Add(label3);
			this.Controls.Add(tbAuthor);
			this.Controls.Add(label2);
			this.Controls.Add(tbName);
			this.Controls.Add(label1);
			this.Menu = mainMenu1;
			this.Text = "Properties";
			}
		#endregion

		public PropType Props
		{
			get
			{
				// Copies the current text into the same object that was assigned, so the caller's
				// instance is changed in place.
				_props.Name=tbName.Text;
				_props.Author=tbAuthor.Text;
				_props.Comments=tbComments.Text;
				return _props;
			}
			set
			{
				_props=value;
				if (_props != null)
				{
					tbName.Text=_props.Name;
					tbAuthor.Text=_props.Author;
					tbComments.Text=_props.Comments;
				}
				else
				{
					// A null assignment leaves all three boxes empty.
					tbName.Text="";
					tbAuthor.Text="";
					tbComments.Text="";
				}
			}
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			// ShowDialog returns this value to the caller.
			this.DialogResult=DialogResult.OK;
			this.Close();
		}
		private void cmdCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult=DialogResult.Cancel;
			this.Close();
		}
	}
}
