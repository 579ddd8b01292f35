/*
 * Drives the card program end to end through a Driver that shows frmMain, clicks its menus and
 * answers its modal dialogs from a queue. Each dialog answer is queued with Answer before the
 * click or Close that opens the dialog. The click does not return until the modal form closes, and
 * the driver's timer answers open modal forms in queue order. The Add and AnswerProps helpers each
 * pair one queued answer with the action that raises it. Assertions then read the list view and
 * the deck the driver exposes. Tests that write files use a fresh temp path and delete it at the
 * end.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace CardfileCE.Tests
{
    /// <summary>
    /// One test a job, through frmMain and its dialogs as the program joins them.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The 32-hex-digit GUID gives every test its own file name under the temp folder. Nothing
        /// is created here; the program or the test writes the file.
        /// </summary>
        private static string NewPath()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".crd");
        }

        /// <summary>
        /// The answer must be queued before the click. The click only returns after the timer has
        /// filled frmNote and pressed OK.
        /// </summary>
        private static void AddNote(Driver d, string name, string text)
        {
            d.Answer("frmNote", delegate(Form f)
            {
                Driver.Type(f, "tbCardName", name);
                Driver.Type(f, "tbNoteText", text);
                Driver.Press(f, "OK");
            });
            d.Click("Tools", "New card", "Note");
        }

        /// <summary>
        /// The person fields sit on the ContactPanel inside the form, so they are typed through
        /// that panel object, while the card name is on the form itself. The note mixes markup
        /// characters and quotes so later tests can check that they survive saving and reopening.
        /// </summary>
        private static void AddContact(Driver d, string name)
        {
            d.Answer("frmContact", delegate(Form f)
            {
                ContactPanel panel = Driver.Field<ContactPanel>(f, "pnlContact");
                Driver.Type(f, "tbCardName", name);
                Driver.Type(panel, "tbFName", "John");
                Driver.Type(panel, "tbMName", "Q");
                Driver.Type(panel, "tbLName", "Smith");
                Driver.Type(panel, "tbEMail", "john@example.org");
                Driver.Type(panel, "tbHomePh", "111");
                Driver.Type(panel, "tbMobilePh", "333");
                Driver.Type(panel, "tbNote", "a <b> & \"c\"");
                Driver.Press(f, "OK");
            });
            d.Click("Tools", "New card", "Contact");
        }

        /// <summary>
        /// Only the name is typed, so the new card keeps an empty image body, which later tests
        /// assert as a zero-length byte array.
        /// </summary>
        private static void AddImage(Driver d, string name)
        {
            d.Answer("frmImage", delegate(Form f)
            {
                Driver.Type(f, "tbCardName", name);
                Driver.Press(f, "OK");
            });
            d.Click("Tools", "New card", "Image");
        }

        /// <summary>
        /// Only queues the answer; the caller makes the click that raises frmProps. The button
        /// argument lets the same helper serve both the OK and the Cancel cases.
        /// </summary>
        private static void AnswerProps(Driver d, string name, string author, string comments, string button)
        {
            d.Answer("frmProps", delegate(Form f)
            {
                Driver.Type(f, "tbName", name);
                Driver.Type(f, "tbAuthor", author);
                Driver.Type(f, "tbComments", comments);
                Driver.Press(f, button);
            });
        }

        /// <summary>
        /// The small image list holds three icons, indexed 0 for note, 1 for contact and 2 for
        /// image, as the later tests show. Paste starts disabled because nothing has been cut or
        /// copied.
        /// </summary>
        [Fact]
        public void StartShowsEmptyListWithCardIcons()
        {
            using (Driver d = new Driver())
            {
                Assert.Empty(d.List.Items);
                Assert.Equal(3, d.List.SmallImageList.Images.Count);
                Assert.Empty(d.Deck.Items);
                Assert.False(d.Item("Tools", "Paste").Enabled);
            }
        }

        [Fact]
        public void NewNoteCardLandsInDeckAndList()
        {
            using (Driver d = new Driver())
            {
                // The note text keeps its CRLF, and the card's body is compared as that same
                // string.
                AddNote(d, "Shopping", "milk\r\nbread");

                CardType card = d.Deck.Items[0];
                Assert.Equal("Shopping", card.Header.Name);
                Assert.Equal(CardTypeHeaderType.Note, card.Header.Type);
                Assert.Equal("milk\r\nbread", card.Body.Item);
                Assert.Equal("Shopping", d.List.Items[0].SubItems[1].Text);
                Assert.Equal(0, d.List.Items[0].ImageIndex);
                Assert.True(d.Deck.Dirty);
            }
        }

        [Fact]
        public void NewImageCardIsAddedWithEmptyImage()
        {
            using (Driver d = new Driver())
            {
                AddImage(d, "Photo");

                CardType card = d.Deck.Items[0];
                Assert.Equal(CardTypeHeaderType.Image, card.Header.Type);
                Assert.Empty((byte[])card.Body.Item);
                Assert.Equal("Photo", d.List.Items[0].SubItems[1].Text);
                Assert.Equal(2, d.List.Items[0].ImageIndex);
            }
        }

        [Fact]
        public void NewContactCardKeepsFieldsAndShowsHeader()
        {
            using (Driver d = new Driver())
            {
                AddContact(d, "John");

                CardTypeBodyContact contact = (CardTypeBodyContact)d.Deck.Items[0].Body.Item;
                Assert.Equal("Smith", contact.LName);
                Assert.Equal("333", contact.MobilePh);
                Assert.Equal("a <b> & \"c\"", contact.Notes);
                Assert.Equal(1, d.List.Items[0].ImageIndex);

                // opening the card again shows the header built from the stored fields
                string name = null, email = null;
                string[] phones = null;
                int bottom = 0, shown = 0;
                // Every value is captured into locals inside the answer and asserted after
                // Activate returns, because the form is gone by then.
                d.Answer("frmContact", delegate(Form f)
                {
                    ContactPanel panel = Driver.Field<ContactPanel>(f, "pnlContact");
                    // the farthest a user can drag the scroll bar shows the panel's bottom
                    VScrollBar bar = Driver.Field<VScrollBar>(f, "vScrollBar");
                    // Maximum - LargeChange + 1 is the highest value a dragged scroll bar reaches.
                    // For example, Maximum 100 and LargeChange 20 give 81. At that point the
                    // panel's bottom must lie inside the visible substrate.
                    bar.Value = bar.Maximum - bar.LargeChange + 1;
                    bottom = panel.Bottom;
                    shown = Driver.Field<Panel>(f, "pnlSubstrate").Height;
                    name = Driver.Field<Label>(panel, "lblName").Text;
                    email = Driver.Field<Label>(panel, "lblEMail").Text;
                    ComboBox cmb = Driver.Field<ComboBox>(panel, "cmbPhone");
                    phones = new string[cmb.Items.Count];
                    cmb.Items.CopyTo(phones, 0);
                    Driver.Press(f, "Cancel");
                });
                d.Activate(0);
                Assert.Equal("Smith, John Q", name);
                Assert.Equal("john@example.org", email);
                // Only the phones that were filled appear, each prefixed by its kind: home 111 and
                // mobile 333.
                Assert.Equal(new string[] { "(H) 111", "(M) 333" }, phones);
                Assert.InRange(bottom, 0, shown);
            }
        }

        [Fact]
        public void ActivatingRowEditsCardAndShowsStoredPicture()
        {
            // The file is built with CardSerializer rather than the UI, so the stored picture
            // holds real PNG bytes. NextID++ gives the card ID 0 and leaves NextID at 1.
            string path = NewPath();
            Cards cards = new Cards();
            CardType card = new CardType();
            card.Header.ID = cards.NextID++;
            card.Header.Type = CardTypeHeaderType.Image;
            card.Header.Name = "Red";
            using (Bitmap red = new Bitmap(30, 20))
            using (MemoryStream png = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(red))
                    g.Clear(Color.Red);
                red.Save(png, ImageFormat.Png);
                card.Body.Item = png.ToArray();
            }
            cards.Items.Add(card);
            // The writer is closed so the whole file is on disk before Open reads it.
            StreamWriter w = new StreamWriter(path);
            CardSerializer.Serialize(ref w, cards);
            w.Close();

            using (Driver d = new Driver())
            {
                // The file dialog is matched by its class name, DialogForm. FileName types the
                // path into its editable combo box and presses Open.
                d.Answer("DialogForm", Driver.FileName(path, "Open"));
                d.Click("File", "Open");

                Size size = Size.Empty;
                Color pixel = Color.Empty;
                d.Answer("frmImage", delegate(Form f)
                {
                    Bitmap shown = ((frmImage)f).Image;
                    size = shown.Size;
                    pixel = shown.GetPixel(10, 10);
                    Driver.Type(f, "tbCardName", "Red box");
                    Driver.Press(f, "OK");
                });
                d.Activate(0);

                Assert.Equal(new Size(30, 20), size);
                // The colors are compared as ARGB values because a pixel read from a bitmap does
                // not equal the named Color.Red under Color equality.
                Assert.Equal(Color.Red.ToArgb(), pixel.ToArgb());
                Assert.Equal("Red box", d.List.Items[0].SubItems[1].Text);
                Assert.Equal("Red box", d.Deck.Items[0].Header.Name);
                Assert.True(d.Deck.Dirty);
            }
            File.Delete(path);
        }

        [Fact]
        public void CutCopyPasteAndDelete()
        {
            using (Driver d = new Driver())
            {
                // The note takes ID 0.
                AddNote(d, "First", "one");

                d.Select(0);
                // Cut removes the card from both the list and the deck but keeps it for Paste.
                d.Click("Tools", "Cut");
                Assert.Empty(d.List.Items);
                Assert.Empty(d.Deck.Items);

                // Paste stays enabled with no selection while a card is cached
                d.Click("Tools", "Paste");
                Assert.Equal("First", d.List.Items[0].SubItems[1].Text);
                Assert.Equal(0, d.List.Items[0].ImageIndex);
                // The pasted card comes back with ID 0, and each later paste takes the next ID.
                // The trace is: second paste 1, copy and paste 2, and NextID ends at 3.
                Assert.Equal(0, d.Deck.Items[0].Header.ID);

                // a second paste adds a separate card with its own ID
                d.Click("Tools", "Paste");
                Assert.NotSame(d.Deck.Items[0], d.Deck.Items[1]);
                Assert.Equal(1, d.Deck.Items[1].Header.ID);

                d.Select(0);
                d.Click("Tools", "Copy");
                d.Click("Tools", "Paste");
                Assert.Equal(3, d.Deck.Items.Count);
                Assert.Equal(2, d.Deck.Items[2].Header.ID);
                Assert.Equal("First", d.List.Items[2].SubItems[1].Text);
                Assert.Equal(3, d.Deck.NextID);

                d.Select(2);
                d.Click("Tools", "Delete");
                Assert.Equal(2, d.List.Items.Count);
                Assert.Equal(2, d.Deck.Items.Count);
                // Paste stays enabled after Delete because the cached card is still held.
                Assert.True(d.Item("Tools", "Paste").Enabled);
            }
        }

        [Fact]
        public void SaveAsksPropertiesAndOpenRestoresDeck()
        {
            string path = NewPath();
            // The name looks like escaped markup, so the check shows that it comes back literally,
            // not decoded, after a save and open.
            string tricky = "Tom &amp; <Jerry> \"x\"";
            using (Driver d = new Driver())
            {
                AddNote(d, tricky, "note &lt; text");
                AddContact(d, "John");
                AddImage(d, "Photo");

                // an unsaved deck has no file, so Save goes through Save As
                d.Answer("DialogForm", Driver.FileName(path, "Save"));
                // The queue order follows the order the dialogs appear: the file dialog first,
                // then the properties dialog that the save raises.
                AnswerProps(d, tricky, "Ann & <Bob>", "line \"one\"", "OK");
                d.Click("File", "Save");
                Assert.False(d.Deck.Dirty);

                d.Click("File", "New");
                Assert.Empty(d.List.Items);

                d.Answer("DialogForm", Driver.FileName(path, "Open"));
                d.Click("File", "Open");

                Cards deck = d.Deck;
                Assert.Equal(3, deck.Items.Count);
                // After reopening three cards, NextID is 3, one past the highest ID.
                Assert.Equal(3, deck.NextID);
                Assert.Equal(tricky, deck.Items[0].Header.Name);
                Assert.Equal("note &lt; text", deck.Items[0].Body.Item);
                Assert.Equal(CardTypeHeaderType.Contact, deck.Items[1].Header.Type);
                Assert.Equal("a <b> & \"c\"", ((CardTypeBodyContact)deck.Items[1].Body.Item).Notes);
                Assert.Equal(CardTypeHeaderType.Image, deck.Items[2].Header.Type);
                Assert.Empty((byte[])deck.Items[2].Body.Item);
                Assert.Equal(tricky, deck.Props.Name);
                Assert.Equal("Ann & <Bob>", deck.Props.Author);
                Assert.Equal("line \"one\"", deck.Props.Comments);
                Assert.Equal(tricky, d.List.Items[0].SubItems[1].Text);
                Assert.Equal(1, d.List.Items[1].ImageIndex);
            }
            File.Delete(path);
        }

        [Fact]
        public void OpeningIncompatibleFileGivesMessageAndKeepsDeck()
        {
            string path = NewPath();
            // The file is well-formed XML, but its Version 2.0 is one the program refuses.
            File.WriteAllText(path, "<Cards><Version>2.0</Version><Card /></Cards>");
            using (Driver d = new Driver())
            {
                AddNote(d, "Kept", "");

                // unsaved cards are offered for save first, and Cancel there opens nothing
                d.Answer("MessageBoxForm", delegate(Form f) { Driver.Press(f, "Cancel"); });
                d.Click("File", "Open");

                string message = null;
                // Three dialogs follow in this order: the unsaved-cards prompt (answered No), the
                // file dialog, and the error box.
                d.Answer("MessageBoxForm", delegate(Form f) { Driver.Press(f, "No"); });
                d.Answer("DialogForm", Driver.FileName(path, "Open"));
                d.Answer("MessageBoxForm", delegate(Form f)
                {
                    // The message body lives in the box's private msgbox_text field, so it is read
                    // by reflection and joined to the title for the search below.
                    message = f.Text + " " + Driver.Field<string>(f, "msgbox_text");
                    Driver.Press(f, "OK");
                });
                d.Click("File", "Open");

                Assert.Contains("Incompatible card file.", message);
                Assert.Equal("Kept", d.List.Items[0].SubItems[1].Text);

                // the file that failed to open is not the one Save writes to
                d.Answer("DialogForm", delegate(Form f) { Driver.Press(f, "Cancel"); });
                d.Click("File", "Save");
                Assert.Equal("<Cards><Version>2.0</Version><Card /></Cards>", File.ReadAllText(path));
            }
            File.Delete(path);
        }

        [Fact]
        public void PropertiesOkWritesDeckAndCancelChangesNothing()
        {
            using (Driver d = new Driver())
            {
                // With Cancel the name stays empty and the deck stays clean.
                AnswerProps(d, "Other", "Nobody", "none", "Cancel");
                d.Click("File", "Properties");
                Assert.Equal("", d.Deck.Props.Name);
                Assert.False(d.Deck.Dirty);

                AnswerProps(d, "Deck", "Ann", "Some cards", "OK");
                d.Click("File", "Properties");
                Assert.Equal("Deck", d.Deck.Props.Name);
                Assert.Equal("Ann", d.Deck.Props.Author);
                Assert.Equal("Some cards", d.Deck.Props.Comments);
                Assert.True(d.Deck.Dirty);
            }
        }

        [Fact]
        public void NewAndCloseAskToSaveUnsavedCards()
        {
            using (Driver d = new Driver())
            {
                AddNote(d, "Unsaved", "");

                d.Answer("MessageBoxForm", delegate(Form f) { Driver.Press(f, "Cancel"); });
                d.Click("File", "New");
                Assert.Single(d.Deck.Items);
                Assert.Single(d.List.Items);

                d.Answer("MessageBoxForm", delegate(Form f) { Driver.Press(f, "Cancel"); });
                // Cancel in the save prompt stops the close, so the form is neither disposed nor
                // hidden.
                d.Main.Close();
                Assert.False(d.Main.IsDisposed);
                Assert.True(d.Main.Visible);

                // No discards the cards, and the deck becomes empty and clean.
                d.Answer("MessageBoxForm", delegate(Form f) { Driver.Press(f, "No"); });
                d.Click("File", "New");
                Assert.Empty(d.Deck.Items);
                Assert.Empty(d.List.Items);
                Assert.False(d.Deck.Dirty);

                string path = NewPath();
                AddNote(d, "Saved on close", "");

                // a Yes whose Save As is cancelled keeps the window and its cards
                d.Answer("MessageBoxForm", delegate(Form f) { Driver.Press(f, "Yes"); });
                d.Answer("DialogForm", delegate(Form f) { Driver.Press(f, "Cancel"); });
                d.Main.Close();
                Assert.True(d.Main.Visible);
                Assert.True(d.Deck.Dirty);

                // Yes saves through Save As before the window closes
                d.Answer("MessageBoxForm", delegate(Form f) { Driver.Press(f, "Yes"); });
                d.Answer("DialogForm", Driver.FileName(path, "Save"));
                // Saving raises the properties dialog as well, so it is answered with empty values
                // to let the close go ahead.
                AnswerProps(d, "", "", "", "OK");
                d.Main.Close();
                Assert.False(d.Main.Visible);
                Assert.Contains("Saved on close", File.ReadAllText(path));
                File.Delete(path);
            }
        }
    }
}
