/*
 * Shows one contact card as an ivory panel. A summary header at the top holds the full name, the
 * e-mail address and a drop-down of the non-empty phone numbers. Below a thin divider is one
 * labelled text box per contact field, then a multi-line notes box. Data moves only through
 * ContactInfo: its setter fills the boxes and rebuilds the header, and its getter reads the boxes
 * back into a new CardTypeBodyContact. The header changes only when the setter runs, so typing in
 * the boxes leaves it stale until the next assignment.
 */
namespace CardfileCE {
    using System.Drawing;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// Summary description for ContactPanel.
    /// </summary>
    public class ContactPanel : System.Windows.Forms.Panel {
        
        private System.Windows.Forms.Label label1;
        
        /// <summary>
        /// Header line showing "last, first middle"; the setter writes it and the getter never
        /// reads it.
        /// </summary>
        private System.Windows.Forms.Label lblName;
        
        private System.Windows.Forms.Label lblEMail;
        
        /// <summary>
        /// Header list of the contact's non-empty phone numbers, each tagged with its kind. The
        /// setter rebuilds it on every assignment.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbPhone;
        
        private System.Windows.Forms.TextBox tbFName;
        
        private System.Windows.Forms.Label label2;
        
        private System.Windows.Forms.TextBox tbMName;
        
        private System.Windows.Forms.Label label3;
        
        private System.Windows.Forms.TextBox tbLName;
        
        private System.Windows.Forms.Label label4;
        
        private System.Windows.Forms.TextBox tbAddr1;
        
        private System.Windows.Forms.Label label5;
        
        private System.Windows.Forms.TextBox tbAddr2;
        
        private System.Windows.Forms.TextBox tbAddr3;
        
        private System.Windows.Forms.Label label6;
        
        private System.Windows.Forms.TextBox tbCity;
        
        private System.Windows.Forms.Label label7;
        
        private System.Windows.Forms.TextBox tbState;
        
        private System.Windows.Forms.Label label8;
        
        private System.Windows.Forms.TextBox tbPCode;
        
        private System.Windows.Forms.Label label9;
        
        private System.Windows.Forms.TextBox tbHomePh;
        
        private System.Windows.Forms.Label label10;
        
        private System.Windows.Forms.TextBox tbWorkPh;
        
        private System.Windows.Forms.Label label11;
        
        private System.Windows.Forms.TextBox tbMobilePh;
        
        private System.Windows.Forms.Label label12;
        
        private System.Windows.Forms.TextBox tbFAXPh;
        
        private System.Windows.Forms.Label label13;
        
        private System.Windows.Forms.TextBox tbCompany;
        
        private System.Windows.Forms.Label label14;
        
        private System.Windows.Forms.TextBox tbCountry;
        
        private System.Windows.Forms.Label label15;
        
        private System.Windows.Forms.TextBox tbEMail;
        
        private System.Windows.Forms.Label label16;
        
        private System.Windows.Forms.Label label17;
        
        private System.Windows.Forms.TextBox tbNote;
        
        /// <summary>
        /// A 200 by 2 pixel strip at y=88 that separates the header from the editable fields.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        
        /// <summary>
        /// InitializeComponent creates every child control, so ContactInfo can only be used after
        /// this constructor has run.
        /// </summary>
        public ContactPanel() {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.tbFName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.lblEMail = new System.Windows.Forms.Label();
            this.cmbPhone = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.tbMName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbLName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbAddr1 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbAddr2 = new System.Windows.Forms.TextBox();
            this.tbAddr3 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbCity = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbState = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbPCode = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbHomePh = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbWorkPh = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbMobilePh = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbFAXPh = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbCompany = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbCountry = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tbEMail = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.tbNote = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label1.Location = new System.Drawing.Point(8, 104);
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "First name:";
            this.tbFName.BackColor = System.Drawing.Color.Ivory;
            this.tbFName.Location = new System.Drawing.Point(88, 104);
            this.tbFName.Size = new System.Drawing.Size(120, 22);
            this.tbFName.Text = "";
            this.lblName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Italic);
            this.lblName.Location = new System.Drawing.Point(8, 8);
            this.lblName.Size = new System.Drawing.Size(200, 20);
            this.lblName.Text = "<full contact name>";
            this.lblEMail.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Italic);
            this.lblEMail.Location = new System.Drawing.Point(8, 32);
            this.lblEMail.Size = new System.Drawing.Size(200, 20);
            this.lblEMail.Text = "<contact email>";
            this.cmbPhone.Location = new System.Drawing.Point(8, 56);
            this.cmbPhone.Size = new System.Drawing.Size(200, 22);
            this.panel1.Location = new System.Drawing.Point(8, 88);
            this.panel1.Size = new System.Drawing.Size(200, 2);
            this.label2.Location = new System.Drawing.Point(8, 136);
            this.label2.Text = "Middle name:";
            this.tbMName.BackColor = System.Drawing.Color.Ivory;
            this.tbMName.Location = new System.Drawing.Point(88, 136);
            this.tbMName.Size = new System.Drawing.Size(120, 22);
            this.tbMName.Text = "";
            this.label3.Location = new System.Drawing.Point(8, 168);
            this.label3.Text = "Last name:";
            this.tbLName.BackColor = System.Drawing.Color.Ivory;
            this.tbLName.Location = new System.Drawing.Point(88, 168);
            this.tbLName.Size = new System.Drawing.Size(120, 22);
            this.tbLName.Text = "";
            this.label4.Location = new System.Drawing.Point(8, 200);
            this.label4.Text = "Address 1:";
            this.tbAddr1.BackColor = System.Drawing.Color.Ivory;
            this.tbAddr1.Location = new System.Drawing.Point(88, 200);
            this.tbAddr1.Size = new System.Drawing.Size(120, 22);
            this.tbAddr1.Text = "";
            this.label5.Location = new System.Drawing.Point(8, 232);
            this.label5.Text = "Address 2:";
            this.tbAddr2.BackColor = System.Drawing.Color.Ivory;
            this.tbAddr2.Location = new System.Drawing.Point(88, 232);
            this.tbAddr2.Size = new System.Drawing.Size(120, 22);
            this.tbAddr2.Text = "";
            this.tbAddr3.BackColor = System.Drawing.Color.Ivory;
            this.tbAddr3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbAddr3.Location = new System.Drawing.Point(88, 264);
            this.tbAddr3.Size = new System.Drawing.Size(120, 22);
            this.tbAddr3.Text = "";
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(8, 264);
            this.label6.Text = "Address 3:";
            this.tbCity.BackColor = System.Drawing.Color.Ivory;
            this.tbCity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbCity.Location = new System.Drawing.Point(88, 296);
            this.tbCity.Size = new System.Drawing.Size(120, 22);
            this.tbCity.Text = "";
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(8, 296);
            this.label7.Text = "City:";
            this.tbState.BackColor = System.Drawing.Color.Ivory;
            this.tbState.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbState.Location = new System.Drawing.Point(88, 328);
            this.tbState.Size = new System.Drawing.Size(120, 22);
            this.tbState.Text = "";
            this.label8.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(8, 328);
            this.label8.Text = "State:";
            this.tbPCode.BackColor = System.Drawing.Color.Ivory;
            this.tbPCode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbPCode.Location = new System.Drawing.Point(88, 360);
            this.tbPCode.Size = new System.Drawing.Size(120, 22);
            this.tbPCode.Text = "";
            this.label9.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label9.Location = new System.Drawing.Point(8, 360);
            this.label9.Text = "Postal code:";
            this.tbHomePh.BackColor = System.Drawing.Color.Ivory;
            this.tbHomePh.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbHomePh.Location = new System.Drawing.Point(88, 392);
            this.tbHomePh.Size = new System.Drawing.Size(120, 22);
            this.tbHomePh.Text = "";
            this.label10.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label10.Location = new System.Drawing.Point(8, 392);
            this.label10.Text = "Home phone:";
            this.tbWorkPh.BackColor = System.Drawing.Color.Ivory;
            this.tbWorkPh.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbWorkPh.Location = new System.Drawing.Point(88, 424);
            this.tbWorkPh.Size = new System.Drawing.Size(120, 22);
            this.tbWorkPh.Text = "";
            this.label11.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label11.Location = new System.Drawing.Point(8, 424);
            this.label11.Text = "Work phone:";
            this.tbMobilePh.BackColor = System.Drawing.Color.Ivory;
            this.tbMobilePh.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbMobilePh.Location = new System.Drawing.Point(88, 456);
            this.tbMobilePh.Size = new System.Drawing.Size(120, 22);
            this.tbMobilePh.Text = "";
            this.label12.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label12.Location = new System.Drawing.Point(8, 456);
            this.label12.Text = "Mobile ph:";
            this.tbFAXPh.BackColor = System.Drawing.Color.Ivory;
            this.tbFAXPh.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbFAXPh.Location = new System.Drawing.Point(88, 488);
            this.tbFAXPh.Size = new System.Drawing.Size(120, 22);
            this.tbFAXPh.Text = "";
            this.label13.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label13.Location = new System.Drawing.Point(8, 488);
            this.label13.Text = "FAX:";
            this.tbCompany.BackColor = System.Drawing.Color.Ivory;
            this.tbCompany.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbCompany.Location = new System.Drawing.Point(88, 520);
            this.tbCompany.Size = new System.Drawing.Size(120, 22);
            this.tbCompany.Text = "";
            this.label14.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label14.Location = new System.Drawing.Point(8, 520);
            this.label14.Text = "Company:";
            this.tbCountry.BackColor = System.Drawing.Color.Ivory;
            this.tbCountry.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbCountry.Location = new System.Drawing.Point(88, 552);
            this.tbCountry.Size = new System.Drawing.Size(120, 22);
            this.tbCountry.Text = "";
            this.label15.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label15.Location = new System.Drawing.Point(8, 552);
            this.label15.Text = "Country:";
            this.tbEMail.BackColor = System.Drawing.Color.Ivory;
            this.tbEMail.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbEMail.Location = new System.Drawing.Point(88, 584);
            this.tbEMail.Size = new System.Drawing.Size(120, 22);
            this.tbEMail.Text = "";
            this.label16.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label16.Location = new System.Drawing.Point(8, 584);
            this.label16.Text = "E-Mail:";
            this.tbNote.BackColor = System.Drawing.Color.Ivory;
            this.tbNote.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbNote.Location = new System.Drawing.Point(8, 640);
            this.tbNote.Multiline = true;
            this.tbNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbNote.Size = new System.Drawing.Size(200, 120);
            this.tbNote.Text = "";
            this.label17.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label17.Location = new System.Drawing.Point(8, 616);
            this.label17.Text = "Notes:";
            this.BackColor = System.Drawing.Color.Ivory;
            this.ClientSize = new System.Drawing.Size(218, 767);
            this.Controls.Add(this.tbNote);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.tbEMail);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.tbCountry);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.tbCompany);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.tbFAXPh);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.tbMobilePh);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.tbWorkPh);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.tbHomePh);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.tbPCode);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tbState);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tbCity);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbAddr3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbAddr2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbAddr1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbLName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbMName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cmbPhone);
            this.Controls.Add(this.lblEMail);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.tbFName);
            this.Controls.Add(this.label1);
            this.Text = "ContactPanel";
        }
        #endregion
        
        /// <summary>
        /// Moves a whole contact between the text boxes and a CardTypeBodyContact. This is the
        /// panel's only data path in either direction.
        /// </summary>
        public CardTypeBodyContact ContactInfo {
            get {
                // Each get builds a new object from the current box text. Changing the returned
                // object does not change the panel; assign it back through the setter to apply it.
                CardTypeBodyContact contact = new CardTypeBodyContact();
                contact.FName = this.tbFName.Text;
                contact.MName = this.tbMName.Text;
                contact.LName = this.tbLName.Text;
                contact.Addr1 = this.tbAddr1.Text;
                contact.Addr2 = this.tbAddr2.Text;
                contact.Addr3 = this.tbAddr3.Text;
                contact.City = this.tbCity.Text;
                contact.State = this.tbState.Text;
                contact.PCode = this.tbPCode.Text;
                contact.Country = this.tbCountry.Text;
                contact.Company = this.tbCompany.Text;
                contact.HomePh = this.tbHomePh.Text;
                contact.MobilePh = this.tbMobilePh.Text;
                contact.WorkPh = this.tbWorkPh.Text;
                contact.FaxPh = this.tbFAXPh.Text;
                contact.EMail = this.tbEMail.Text;
                contact.Notes = this.tbNote.Text;
                return contact;
            }
            // value must not be null. HomePh, WorkPh, MobilePh and FaxPh must also be non-null,
            // because their Length is read below.
            set {
                this.tbFName.Text = value.FName;
                this.tbMName.Text = value.MName;
                this.tbLName.Text = value.LName;
                this.tbAddr1.Text = value.Addr1;
                this.tbAddr2.Text = value.Addr2;
                this.tbAddr3.Text = value.Addr3;
                this.tbCity.Text = value.City;
                this.tbState.Text = value.State;
                this.tbPCode.Text = value.PCode;
                this.tbCountry.Text = value.Country;
                this.tbCompany.Text = value.Company;
                this.tbHomePh.Text = value.HomePh;
                this.tbMobilePh.Text = value.MobilePh;
                this.tbWorkPh.Text = value.WorkPh;
                this.tbFAXPh.Text = value.FaxPh;
                this.tbEMail.Text = value.EMail;
                this.tbNote.Text = value.Notes;
                // With LName "Smith", FName "Ann" and an empty MName, the header reads "Smith, Ann
                // " with a trailing space.
                this.lblName.Text = string.Format("{0}, {1} {2}", value.LName, value.FName, value.MName);
                this.lblEMail.Text = value.EMail;
                // Clearing first stops a repeated assignment from piling the previous contact's
                // numbers onto this one.
                this.cmbPhone.Items.Clear();
                // Entries are added in the order home, work, mobile, fax, and empty numbers are
                // skipped. With only work "123" and fax "456" set, the list is "(W) 123" then "(F)
                // 456".
                if ((value.HomePh.Length > 0)) {
                    this.cmbPhone.Items.Add(string.Format("(H) {0}", value.HomePh));
                }
                if ((value.WorkPh.Length > 0)) {
                    this.cmbPhone.Items.Add(string.Format("(W) {0}", value.WorkPh));
                }
                if ((value.MobilePh.Length > 0)) {
                    this.cmbPhone.Items.Add(string.Format("(M) {0}", value.MobilePh));
                }
                if ((value.FaxPh.Length > 0)) {
                    this.cmbPhone.Items.Add(string.Format("(F) {0}", value.FaxPh));
                }
                // Selecting the first entry makes the closed combo display a number. When no phone
                // is set, the list is empty and nothing is selected.
                if ((this.cmbPhone.Items.Count > 0)) {
                    this.cmbPhone.SelectedItem = this.cmbPhone.Items[0];
                }
            }
        }
    }
}
