/*
 * Dialog for editing one contact card: a card name box whose text also becomes the window caption,
 * and a contact panel inside a fixed-size substrate that a vertical scroll bar slides up and down.
 * CardName and ContactInfo carry the values in and out. The OK and Cancel buttons close the form
 * with the matching DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CardfileCE
{
    public class frmContact : System.Windows.Forms.Form
    {
        private ContactPanel pnlContact;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.TextBox tbCardName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlSubstrate;
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label label2;

        public frmContact()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Add the control panel
            this.pnlContact = new CardfileCE.ContactPanel();
            // Created after InitializeComponent, so it is added after the scroll bar. Controls
            // added later sit lower in the z-order, which keeps the bar drawn above the panel
            // where they overlap.
            this.pnlSubstrate.Controls.Add(this.pnlContact);

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.tbCardName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlSubstrate = new System.Windows.Forms.Panel();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.label2 = new System.Windows.Forms.Label();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(80, 241);
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(160, 241);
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
            // pnlSubstrate
            // 
            this.pnlSubstrate.Controls.Add(this.vScrollBar);
            this.pnlSubstrate.Location = new System.Drawing.Point(8, 64);
            this.pnlSubstrate.Size = new System.Drawing.Size(224, 168);
            // 
            // vScrollBar
            // 
            this.vScrollBar.Location = new System.Drawing.Point(208, 0);
            this.vScrollBar.Maximum = 91;
            this.vScrollBar.Size = new System.Drawing.Size(13, 168);
            this.vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 40);
            this.label2.Text = "Contact:";
            // 
            // frmContact
            // 
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pnlSubstrate);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.tbCardName);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "Contact";

        }
        #endregion 
 
        /// <summary>
        /// Setting the name also sets the window caption, and later edits in the box keep the
        /// caption in step through tbCardName_TextChanged.
        /// </summary>
        public string CardName
        {
            get
            {
                return tbCardName.Text;
            }
            set
            {
                tbCardName.Text = value;
                this.Text = value;
            }
        }

        /// <summary>
        /// Passes straight through to the contact panel; the form keeps no copy of its own.
        /// </summary>
        public CardTypeBodyContact ContactInfo
        {
            get
            {
                return pnlContact.ContactInfo;
            }
            set
            {
                pnlContact.ContactInfo = value;
            }
        }

        private void tbCardName_TextChanged(object sender, System.EventArgs e)
        {
            this.Text = tbCardName.Text;
        }

        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Maps the scroll position to how far the contact panel moves up. For example, a 400-pixel
        /// panel in the 168-pixel substrate gives scrollInto 233, so Value 82, the most a user can
        /// reach with Maximum 91 and LargeChange 10, moves the panel up 233 pixels. A panel shorter
        /// than the substrate gives a negative val and stays at top 0.
        /// </summary>
        private void vScrollBar_ValueChanged(object sender, System.EventArgs e)
        {

            // The denominator is the highest Value a user can reach, Maximum - LargeChange + 1, so
            // pos runs from 0 to 1.
            double pos = Convert.ToDouble(vScrollBar.Value) / Convert.ToDouble(vScrollBar.Maximum - vScrollBar.LargeChange + 1);
            double scrollInto = Convert.ToDouble(pnlContact.Height) - Convert.ToDouble(pnlSubstrate.Height) + 1;
            // Convert.ToInt32 rounds to the nearest integer, with halves going to even. With the
            // 400-pixel panel, Value 41 gives pos 0.5 and a product of 116.5, which becomes 116.
            int val = Convert.ToInt32(pos * scrollInto);
            pnlContact.Top = val > 0 ? -val : 0;
        }
    }
}
