/*
 * Runs the card file application: a main window lists the cards of one deck and lets the user
 * create, edit, cut, copy, paste, delete, load and save them. The form holds the deck, the current
 * file name and a one-card clipboard. Each list row carries its card's ID in Tag, and actions map
 * a row back to its card through FindByID. New cards are filled in by an Init method, then edited
 * in a type-specific dialog, and are added to the deck and list only on OK. The deck's Dirty flag
 * triggers a save prompt before New, Open or closing the window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace CardfileCE
{
	public class frmMain : Form
	{
		/// <summary>
		/// Deck on screen; New and Open replace it, and every change to it sets Dirty.
		/// </summary>
		private Cards _cards = null;
		/// <summary>
		/// An empty name means the deck has no file yet, so Save falls through to Save As.
		/// </summary>
		private string _fileName = "";
		/// <summary>
		/// Last cut, copied or deleted card, or a copy of it once pasted. While it is non-null, Paste
		/// stays enabled even with no selection.
		/// </summary>
		private CardType _cardCache = null;

		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuFileNew;
		private System.Windows.Forms.MenuItem mnuFileOpen;
		private System.Windows.Forms.MenuItem mnuFileSave;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem mnuFileSaveAs;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem mnuFileProps;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem mnuFileExit;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.ListView lvCards;
		private System.Windows.Forms.MenuItem mnuToolsNote;
		private System.Windows.Forms.MenuItem mnuToolsImage;
		private System.Windows.Forms.MenuItem mnuToolsContact;
		private System.Windows.Forms.MenuItem mnuToolsCut;
		private System.Windows.Forms.MenuItem mnuToolsCopy;
		private System.Windows.Forms.MenuItem mnuToolsPaste;
		private System.Windows.Forms.MenuItem mnuToolsDel;
		private System.Windows.Forms.ColumnHeader hdrType;
		private System.Windows.Forms.ColumnHeader hdrName;
		private System.Windows.Forms.ImageList ilCardTypes;
		private System.Windows.Forms.MainMenu mainMenu1;

		public frmMain()
		{
			InitializeComponent();

			// Makes the name column fill the rest of the list: with the designer sizes, 240 - 18 -
			// 4 = 218.
			lvCards.Columns[1].Width = lvCards.Width-lvCards.Columns[0].Width-4;

			// setup an empty deck
			mnuFileNew_Click(null, null);
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuFileNew = new System.Windows.Forms.MenuItem();
			this.mnuFileOpen = new System.Windows.Forms.MenuItem();
			this.mnuFileSave = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuFileSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.mnuFileProps = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.mnuFileExit = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.mnuToolsNote = new System.Windows.Forms.MenuItem();
			this.mnuToolsImage = new System.Windows.Forms.MenuItem();
			this.mnuToolsContact = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuToolsCut = new System.Windows.Forms.MenuItem();
			this.mnuToolsCopy = new System.Windows.Forms.MenuItem();
			this.mnuToolsPaste = new System.Windows.Forms.MenuItem();
			this.mnuToolsDel = new System.Windows.Forms.MenuItem();
			this.lvCards = new System.Windows.Forms.ListView();
			this.hdrType = new System.Windows.Forms.ColumnHeader();
			this.hdrName = new System.Windows.Forms.ColumnHeader();
			this.ilCardTypes = new System.Windows.Forms.ImageList();
			
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem6);

			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.mnuFileNew);
			this.menuItem1.MenuItems.Add(this.mnuFileOpen);
			this.menuItem1.MenuItems.Add(this.mnuFileSave);
			this.menuItem1.MenuItems.Add(this.menuItem3);
			this.menuItem1.MenuItems.Add(this.mnuFileSaveAs);
			this.menuItem1.MenuItems.Add(this.menuItem5);
			this.menuItem1.MenuItems.Add(this.mnuFileProps);
			this.menuItem1.MenuItems.Add(this.menuItem8);
			this.menuItem1.MenuItems.Add(this.mnuFileExit);
			this.menuItem1.Text = "&File";
			// 
			// mnuFileNew
			// 
			this.mnuFileNew.Text = "&New...";
			this.mnuFileNew.Click += new System.EventHandler(this.mnuFileNew_Click);
			// 
			// mnuFileOpen
			// 
			this.mnuFileOpen.Text = "&Open...";
			this.mnuFileOpen.Click += new System.EventHandler(this.mnuFileOpen_Click);
			// 
			// mnuFileSave
			// 
			this.mnuFileSave.Enabled = false;
			this.mnuFileSave.Text = "&Save...";
			this.mnuFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "-";
			// 
			// mnuFileSaveAs
			// 
			this.mnuFileSaveAs.Enabled = false;
			this.mnuFileSaveAs.Text = "Save As...";
			this.mnuFileSaveAs.Click += new System.EventHandler(this.mnuFileSaveAs_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "-";
			// 
			// mnuFileProps
			// 
			this.mnuFileProps.Enabled = false;
			this.mnuFileProps.Text = "Properties...";
			this.mnuFileProps.Click += new System.EventHandler(this.mnuFileProps_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Text = "-";
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.Text = "E&xit";
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.MenuItems.Add(this.menuItem7);
			this.menuItem6.MenuItems.Add(this.menuItem4);
			this.menuItem6.MenuItems.Add(this.mnuToolsCut);
			this.menuItem6.MenuItems.Add(this.mnuToolsCopy);
			this.menuItem6.MenuItems.Add(this.mnuToolsPaste);
			this.menuItem6.MenuItems.Add(this.mnuToolsDel);
			this.menuItem6.Text = "&Tools";
			// 
			// menuItem7
			// 
			this.menuItem7.MenuItems.Add(this.mnuToolsNote);
			this.menuItem7.MenuItems.Add(this.mnuToolsImage);
			this.menuItem7.MenuItems.Add(this.mnuToolsContact);
			this.menuItem7.Text = "New card";
			// 
			// mnuToolsNote
			// 
			this.mnuToolsNote.Text = "Note";
			this.mnuToolsNote.Click += new System.EventHandler(this.mnuToolsNote_Click);
			// 
			// mnuToolsImage
			// 
			this.mnuToolsImage.Text = "Image";
			this.mnuToolsImage.Click += new System.EventHandler(this.mnuToolsImage_Click);
			// 
			// mnuToolsContact
			// 
			this.mnuToolsContact.Text = "Contact";
			this.mnuToolsContact.Click += new System.EventHandler(this.mnuToolsContact_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "-";
			// 
			// mnuToolsCut
			// 
			this.mnuToolsCut.Enabled = false;
			this.mnuToolsCut.Text = "Cu&t";
			this.mnuToolsCut.Click += new System.EventHandler(this.mnuToolsCut_Click);
			// 
			// mnuToolsCopy
			// 
			this.mnuToolsCopy.Enabled = false;
			this.mnuToolsCopy.Text = "&Copy";
			this.mnuToolsCopy.Click += new System.EventHandler(this.mnuToolsCopy_Click);
			// 
			// mnuToolsPaste
			// 
			this.mnuToolsPaste.Enabled = false;
			this.mnuToolsPaste.Text = "&Paste";
			this.mnuToolsPaste.Click += new System.EventHandler(this.mnuToolsPaste_Click);
			// 
			// mnuToolsDel
			// 
			this.mnuToolsDel.Enabled = false;
			this.mnuToolsDel.Text = "&Delete";
			this.mnuToolsDel.Click += new System.EventHandler(this.mnuToolsDel_Click);
			// 
			// lvCards
			// 
			this.lvCards.Columns.Add(this.hdrType);
			this.lvCards.Columns.Add(this.hdrName);
			this.lvCards.FullRowSelect = true;
			this.lvCards.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvCards.Size = new System.Drawing.Size(240, 264);
			this.lvCards.SmallImageList = ilCardTypes;
			this.lvCards.View = System.Windows.Forms.View.Details;
			this.lvCards.ItemActivate += new System.EventHandler(this.lvCards_ItemActivate);
			this.lvCards.SelectedIndexChanged += new System.EventHandler(this.lvCards_SelectedIndexChanged);
			// 
			// hdrType
			// 
			this.hdrType.Text = "";
			this.hdrType.Width = 18;
			// 
			// hdrName
			// 
			this.hdrName.Text = "Card Name";
			this.hdrName.Width = 100;
			// 
			// ilCardTypes
			// 
			this.ilCardTypes.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.ilCardTypes.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.ilCardTypes.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.ilCardTypes.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// frmMain
			// 
			this.Controls.Add(this.lvCards);
			this.Menu = this.mainMenu1;
			this.Text = "Cardfile";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
		}
		#endregion

		static void Main() 
		{
			// Runs the message loop until the main window closes.
			Application.Run(new frmMain());
		}

		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing is allowed unless the save prompt below says otherwise.
			e.Cancel = false;

			// if more than one card has been entered, check for save
			if (_cards != null && _cards.Dirty)
			{
				// True means the user chose Cancel or the save did not clear Dirty, so the window
				// stays open.
				if (PromptSave())
					// cancel exit code
					e.Cancel = true;
			}
		}


		/// <summary>
		/// called to check if there are unsaved cards. 
		/// notify user and provide an observion to save them.
		/// </summary>
		/// <returns>bool true = unsaved data found, user canceled save op
		///          false = continue, save attempted if requested</returns>
		private bool PromptSave() 
		{
			bool fCancel = false;

			// Yes saves, No discards, and Cancel makes this return true so the caller aborts. A Yes
			// whose save is cancelled or fails leaves the deck dirty, which also returns true.
			DialogResult result = MessageBox.Show("You have unsaved cards...save now?", "Save?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

			if (result == DialogResult.Yes)
			{
				mnuFileSave_Click(null, null);
				fCancel = _cards.Dirty;
			}
			else if (result == DialogResult.Cancel)
				fCancel = true; 

			return fCancel;
		}


		#region File Menu

		// File New
		private void mnuFileNew_Click(object sender, System.EventArgs e)
		{
			if (_cards != null)
			{
				// The deck is replaced only when it is clean, or when the user saved or discarded
				// it; on Cancel the old deck is kept.
				if (!_cards.Dirty || !PromptSave())
				{
					// discard unsaved data
					_cards = new Cards();
					_fileName = "";
				}
			}
			else
			{
				// create new deck
				_cards = new Cards();
				_fileName = "";
			}

			// The list is rebuilt from whatever deck is current, the new one or the kept one.
			ResetCardList();
			EnableHandlerMenuItems(true);
		}

		// File Open
		private void mnuFileOpen_Click(object sender, System.EventArgs e)
		{
			// unsaved cards are offered for save first; Cancel keeps the current deck
			if (_cards != null && _cards.Dirty && PromptSave())
				return;

			// prompt for open file
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "CardFile File (*.crd)|*.crd|All Files (*.*)|*.*";

			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				// open the file and show it
				LoadCards(openFileDialog.FileName);
				// Runs even after LoadCards reported an error; the list then shows what _cards
				// holds, or nothing if it is null.
				ResetCardList();
				EnableHandlerMenuItems(true);
			}
		}

		// File Save
		private void mnuFileSave_Click(object sender, System.EventArgs e)
		{
			if (_fileName.Length > 0)
			{
				// save to current file
				SaveCards(_fileName);
			}
			else
			{
				// no file, treat like save as
				mnuFileSaveAs_Click(null, null);
			}
		}

		// File Save As
		private void mnuFileSaveAs_Click(object sender, System.EventArgs e)
		{
			// prompt for new file
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.FileName = "CardFile";
			saveFileDialog.Filter = "CardFile File (*.crd)|*.crd|All Files (*.*)|*.*";
			saveFileDialog.FilterIndex = 0;

			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				// The name is stored before Properties and the write, so later Saves target this
				// path even if this write fails.
				_fileName = saveFileDialog.FileName;

				// prompt for properties
				mnuFileProps_Click(null, null);

				SaveCards(_fileName);
			}
		}

		// File Properties
		private void mnuFileProps_Click(object sender, System.EventArgs e)
		{
			if (_cards != null)
			{
				frmProps frm = new frmProps();
				// The dialog starts from the deck's current properties; only OK writes them back
				// and marks the deck changed.
				frm.Props = _cards.Props;
				if (frm.ShowDialog() == DialogResult.OK)
				{
					_cards.Props = frm.Props;
					_cards.Dirty = true;
				}
			}
		}

		private void mnuFileExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}


		#endregion

		#region Tools Menu

		private void mnuToolsNote_Click(object sender, System.EventArgs e)
		{
			CreateCard(CardTypeHeaderType.Note);
		}

		private void mnuToolsImage_Click(object sender, System.EventArgs e)
		{
			CreateCard(CardTypeHeaderType.Image);
		}

		private void mnuToolsContact_Click(object sender, System.EventArgs e)
		{
			CreateCard(CardTypeHeaderType.Contact);
		}

		private void mnuToolsCut_Click(object sender, System.EventArgs e)
		{
			// The first selected row stands for the card; its Tag holds the ID used to find it in
			// the deck.
			TaggedListViewItem item = (TaggedListViewItem)lvCards.Items[lvCards.SelectedIndices[0]];

			if (item != null)
			{
				// find the associated card
				CardType card = _cards.Items.FindByID((int)item.Tag);

				// The cut card leaves both the deck and the list but stays in the cache with its
				// ID, so Paste can put back the same object.
				if (card != null)
				{
					// remove the card
					_cards.Items.Remove(card);

					// save off cut card
					_cardCache = card;

					// remove the item from the list
					lvCards.Items.Remove(item);

					_cards.Dirty = true;
				}
			}
		}

		private void mnuToolsCopy_Click(object sender, System.EventArgs e)
		{
			TaggedListViewItem item = (TaggedListViewItem)lvCards.Items[lvCards.SelectedIndices[0]];

			if (item != null)
			{
				// find the associated card
				CardType card = _cards.Items.FindByID((int)item.Tag);

				// Copy caches a new CardType built from the card; the deck is not changed and
				// Dirty is not set.
				if (card != null)
				{
					// copy the card
					_cardCache = new CardType(card);
				}
			}
		}

		private void mnuToolsPaste_Click(object sender, System.EventArgs e)
		{
			// An ID of -1 takes the deck's next ID by post-increment, so NextID 5 gives the card 5
			// and leaves 6; any other ID is kept.
			if (_cardCache.Header.ID == -1)
			{
				// paste new card, associate a card ID
				_cardCache.Header.ID = _cards.NextID++;
			}

			// insert card
			_cards.Items.Add(_cardCache);

			// Rows are built the same way everywhere: a blank first column that shows the icon,
			// the name in the second, the icon picked by the card type's integer value in
			// ilCardTypes, and the ID in Tag.
			string[] subitems = new string[2];
			subitems[0] = " ";
			subitems[1] = _cardCache.Header.Name;
			TaggedListViewItem item = new TaggedListViewItem(subitems);
			item.ImageIndex = Convert.ToInt32(_cardCache.Header.Type);
			item.Tag = _cardCache.Header.ID;

			// add to list
			lvCards.Items.Add(item);

			// the next paste inserts a fresh copy, which takes its own ID
			_cardCache = new CardType(_cardCache);

			// update deck
			_cards.Dirty = true;
		}

		private void mnuToolsDel_Click(object sender, System.EventArgs e)
		{
			// Delete runs exactly the Cut steps, so the deleted card also goes into the cache.
			mnuToolsCut_Click(null, null);
		}

		#endregion

		private void EnableHandlerMenuItems(bool bEnable)
		{
			// These three stay disabled until a deck exists, which New (called from the
			// constructor) or a chosen Open file provides.
			mnuFileSave.Enabled = bEnable;
			mnuFileSaveAs.Enabled = bEnable;
			mnuFileProps.Enabled = bEnable;
		}

		private void EnableEditingMenuItems(bool bEnable)
		{
			mnuToolsCut.Enabled = bEnable;
			mnuToolsCopy.Enabled = bEnable;
			mnuToolsPaste.Enabled = bEnable;
			mnuToolsDel.Enabled = bEnable;

			if (_cardCache != null)
			{
				mnuToolsPaste.Enabled = true;
			}
		}

		private void ResetCardList()
		{
			// Clearing first and re-adding in deck order makes the list order follow _cards.Items.
			lvCards.Items.Clear();

			if (_cards != null)
			{
				foreach (CardType card in _cards.Items)
				{
					string[] subitems = new string[2];
					subitems[0] = " ";
					subitems[1] = card.Header.Name;
					TaggedListViewItem item = new TaggedListViewItem(subitems);
					item.ImageIndex = Convert.ToInt32(card.Header.Type);
					item.Tag = card.Header.ID;
					lvCards.Items.Add(item);
				}
			}
		}

		private void SaveCards(string fileName)
		{
			// The finally block closes the writer whether or not Serialize throws; after an error
			// a message is shown and Dirty is left unchanged.
			StreamWriter w = null;
			try
			{
				// create file
				w = new StreamWriter(fileName);
				CardSerializer.Serialize(ref w, _cards);
				// Dirty is cleared only after Serialize returns without throwing.
				_cards.Dirty = false;
			}
			catch(Exception ex)
			{
				string msg = string.Format("Unable to save cards, error '{0}'", ex.Message);
				MessageBox.Show(msg, "CardFileCE File Save Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				if (w != null)
					w.Close();
				w = null;
			}
		}

		private void LoadCards(string fileName)
		{
			FileStream r = null;
			try
			{
				// open file
				r = new FileStream(fileName, FileMode.Open);
				// FileMode.Open throws if the file does not exist, which the catch reports in a
				// message box.
				_cards = CardSerializer.Deserialize(ref r);

				// _cards is already null by this point; throwing sends the case through the same
				// error message as other load failures.
				if (_cards == null)
					throw new NullReferenceException("Invalid card file");

				// only a file that opened becomes the one Save writes to
				_fileName = fileName;
			}
			catch(Exception ex)
			{
				string msg = string.Format("Unable to load cards, error '{0}'", ex.Message);
				MessageBox.Show(msg, "CardFileCE File Open Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				if (r != null)
					r.Close();
			}
		}

		private void CreateCard(CardTypeHeaderType type)
		{
			// Starts as Cancel, so a type that no case matches adds nothing.
			DialogResult result = DialogResult.Cancel;

			// Each Init method takes an ID from NextID before the dialog opens, so a cancelled
			// dialog still uses up that number.
			CardType card = new CardType();

			switch(type)
			{
				case CardTypeHeaderType.Note:
					InitNoteCard(ref card);
					result = EditNoteCard(ref card);
					break;
				case CardTypeHeaderType.Image:
					InitImageCard(ref card);
					result = EditImageCard(ref card);
					break;
				case CardTypeHeaderType.Contact:
					InitContactCard(ref card);
					result = EditContactCard(ref card);
					break;
			}

			// Only an accepted card is appended to both the deck and the list and marks the deck
			// changed.
			if (result == DialogResult.OK)
			{
				// add card to deck
				_cards.Items.Add(card);

				string[] subitems = new string[2];
				subitems[0] = " ";
				subitems[1] = card.Header.Name;
				TaggedListViewItem item = new TaggedListViewItem(subitems);
				item.ImageIndex = Convert.ToInt32(card.Header.Type);
				item.Tag = card.Header.ID;

				// add to list
				lvCards.Items.Add(item);

				// update deck
				_cards.Dirty = true;
			}
		}

		private void InitNoteCard(ref CardType card)
		{
			card.Header.Name = string.Format("New note");
			card.Header.ID = _cards.NextID++;
			card.Header.Type = CardTypeHeaderType.Note;
			card.Header.Created = DateTime.Now;
			card.Header.Updated = DateTime.Now;
			card.Body.Item = string.Format("");
		}

		private DialogResult EditNoteCard(ref CardType card)
		{
			DialogResult result = DialogResult.Cancel;

			frmNote frm = new frmNote();
			frm.CardName = card.Header.Name;
			// Note cards keep their text as a string in Body.Item.
			frm.NoteText = (string)(card.Body.Item);

			result = frm.ShowDialog();

			if (result == DialogResult.OK)
			{
				card.Header.Name = frm.CardName;
				card.Header.Updated = DateTime.Now;
				card.Body.Item = string.Format("{0}", frm.NoteText);
			}

			return result;
		}

		private void InitImageCard(ref CardType card)
		{
			card.Header.Name = string.Format("New image");
			card.Header.ID = _cards.NextID++;
			card.Header.Type = CardTypeHeaderType.Image;
			card.Header.Created = DateTime.Now;
			card.Header.Updated = DateTime.Now;
			// An empty byte array makes DecodeImage return null, so the dialog opens with a blank
			// picture.
			card.Body.Item = new Byte[0];
		}

		private DialogResult EditImageCard(ref CardType card)
		{
			DialogResult result = DialogResult.Cancel;

			frmImage frm = new frmImage();
			frm.CardName = card.Header.Name;
			frm.Image = DecodeImage((Byte[])card.Body.Item);

			result = frm.ShowDialog();

			if (result == DialogResult.OK)
			{
				// OK copies back the name and update time; Body.Item keeps the bytes it held
				// before.
				card.Header.Name = frm.CardName;
				card.Header.Updated = DateTime.Now;
			}

			return result;
		}

		private void InitContactCard(ref CardType card)
		{
			card.Header.Name = string.Format("New contact");
			card.Header.ID = _cards.NextID++;
			card.Header.Type = CardTypeHeaderType.Contact;
			card.Header.Created = DateTime.Now;
			card.Header.Updated = DateTime.Now;
			card.Body.Item = new CardTypeBodyContact();
		}

		private DialogResult EditContactCard(ref CardType card)
		{
			DialogResult result = DialogResult.Cancel;

			frmContact frm = new frmContact();
			frm.CardName = card.Header.Name;
			// The dialog gets the existing contact body, and on OK Body.Item is replaced with the
			// object the form returns.
			frm.ContactInfo = (CardTypeBodyContact)(card.Body.Item);

			result = frm.ShowDialog();

			if (result == DialogResult.OK)
			{
				card.Header.Name = frm.CardName;
				card.Header.Updated = DateTime.Now;
				card.Body.Item = frm.ContactInfo;
			}

			return result;
		}

		private byte[] EncodeImage(Bitmap bitmap)
		{
			return null;
		}

		private Bitmap DecodeImage(byte[] bytes)
		{
			Bitmap bitmap = null;

			// A zero-length array yields null instead of trying to build a bitmap.
			if (bytes.GetLength(0) > 0)
			{
				// stream is read-only
				MemoryStream stream = new MemoryStream(bytes, 0, bytes.GetLength(0), false, true); ;
				// The stream is not disposed here; a Bitmap made from a stream reads from it for
				// as long as the bitmap lives.
				bitmap = new Bitmap(stream);
			}

			return bitmap;
		}

		private void lvCards_ItemActivate(object sender, System.EventArgs e)
		{
			// Activation uses the first selected row and, as in Cut and Copy, looks the card up by
			// the ID in its Tag.
			TaggedListViewItem item = (TaggedListViewItem)lvCards.Items[lvCards.SelectedIndices[0]];

			if (item != null)
			{
				// find the associated card
				CardType card = _cards.Items.FindByID((int)item.Tag);

				if (card != null)
				{
					DialogResult result = DialogResult.Cancel;

					// edit and update ui
					switch(card.Header.Type)
					{
						case CardTypeHeaderType.Note:
							// The edit methods change the card object that FindByID returned in
							// place, so the deck sees the edits.
							result = EditNoteCard(ref card);
							break;
						case CardTypeHeaderType.Image:
							result = EditImageCard(ref card);
							break;
						case CardTypeHeaderType.Contact:
							result = EditContactCard(ref card);
							break;
					}

					if (result == DialogResult.OK)
					{
						item.SubItems[0].Text = card.Header.Name;
						// Rebuilding from the deck redraws every row with the edited names.
						ResetCardList();
						_cards.Dirty = true;
					}
				}
			}
		}

		/// <summary>
		/// Any selection enables Cut, Copy, Paste and Delete; with none they are disabled, except
		/// Paste while a card is cached.
		/// </summary>
		private void lvCards_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// if there is a selectinon, enable edit cut/copy/delete
			if (lvCards.SelectedIndices.Count > 0)
				EnableEditingMenuItems(true);
			else
				EnableEditingMenuItems(false);
		}
	}
}
