/*
 * Turns a card file between its in-memory model and XML. The model is a Cards root holding
 * PropType properties, NextID, Version and a CardCollection of CardType entries. Each entry is a
 * CardTypeHeader plus a CardTypeBody whose Item holds a string, a byte array or a
 * CardTypeBodyContact. CardSerializer.Serialize builds an XmlDocument node by node and saves it to
 * a writer, and Deserialize reads one back after checking for a Version element of 1.0. Text
 * fields pass through Entitize on the way out and DeEntitize on the way in. Writing picks the body
 * element from the header's Type, while reading picks it from the element name.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

#region Generated Code
namespace CardfileCE 
{

    /// <summary>
    /// Card metadata. ID starts at -1, the same value the copy constructor gives a duplicated card.
    /// Type decides which of the three body shapes Item is cast to when copying or writing.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = @"http://tempuri.org/Cardfile.xsd")]
	public class CardTypeHeader {
		
		public CardTypeHeaderType Type;
		
        public string Name = "";

        public int ID = -1;

        /// <summary>
        /// Written as the sortable pattern yyyy-MM-ddTHH:mm:ss plus a UTC offset such as +02:00, so
        /// fractions of a second are lost across a save and load.
        /// </summary>
        public System.DateTime Created;

        public System.DateTime Updated;
	}
	
    /// <summary>
    /// Every field starts as an empty string, which keeps Entitize from being handed null for a
    /// freshly made contact. A new field needs matching lines in the CardType copy constructor,
    /// SerializeContact and DeserializeBody. DeserializeBody throws on any contact element it has
    /// no branch for, so writing a field without reading it makes saved files fail to load.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = @"http://tempuri.org/Cardfile.xsd")]
	public class CardTypeBodyContact {
		
        public string FName = "";

        public string MName = "";

        public string LName = "";

        public string Addr1 = "";

        public string Addr2 = "";

        public string Addr3 = "";

        public string City = "";

        public string State = "";

        public string PCode = "";

        public string Country = "";

        public string Company = "";

        public string HomePh = "";

        public string MobilePh = "";

        public string WorkPh = "";

        public string FaxPh = "";

        public string EMail = "";

        public string Notes = "";
	}
	
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = @"http://tempuri.org/Cardfile.xsd")]
	public class CardTypeBody {
		
		/// <summary>
		/// XmlSerializer would choose the Note, Contact or Image element name from Item's runtime
		/// type; CardSerializer does not use these attributes and writes the element named after
		/// Header.Type instead.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("Note", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("Contact", typeof(CardTypeBodyContact))]
		[System.Xml.Serialization.XmlElementAttribute("Image", typeof(byte[]), DataType="base64Binary")]
		public object Item;

	}
	
    /// <summary>
    /// A single card. Both parts are created up front, so a new card has a header with ID -1 and a
    /// body whose Item is null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = @"http://tempuri.org/Cardfile.xsd")]
	public class CardType
    {

        public CardTypeHeader Header = new CardTypeHeader();

        public CardTypeBody Body = new CardTypeBody();

        public CardType()
        {
        }

        /// <summary>
        /// Builds an independent duplicate of rhs rather than sharing it. The name and type are
        /// copied, the ID is reset to -1, both timestamps become the current local time, and the
        /// body is copied by value for each known type. A null rhs leaves the default empty card.
        /// </summary>
        public CardType(CardType rhs)
        {
            if (rhs != null)
            {
                // String.Format with one placeholder yields a string with the same text, and a
                // null source formats as an empty string.
                Header.Name = String.Format("{0}", rhs.Header.Name);
                Header.ID = -1;
                Header.Type = rhs.Header.Type;
                Header.Created = DateTime.Now;
                Header.Updated = DateTime.Now;

                // A Type that matches none of the cases leaves Body.Item null.
                switch (rhs.Header.Type)
                {
                    case CardTypeHeaderType.Note:
                        Body.Item = String.Format("{0}", (string)rhs.Body.Item);
                        break;
                    case CardTypeHeaderType.Image:
                        // The source Item must be a non-null byte array here. A fresh array is
                        // allocated and filled, so edits to one card's image bytes do not show in
                        // the other.
                        byte[] img = new byte[((byte[])rhs.Body.Item).GetLength(0)];
                        ((byte[])rhs.Body.Item).CopyTo(img, 0);
                        Body.Item = img;
                        break;
                    case CardTypeHeaderType.Contact:
                        // Item must hold a CardTypeBodyContact; each of its fields is copied into
                        // a new contact so the two cards never share one object.
                        CardTypeBodyContact cbc = (CardTypeBodyContact)rhs.Body.Item;
                        CardTypeBodyContact contact = new CardTypeBodyContact();

                        contact.FName = String.Format("{0}", cbc.FName);
                        contact.MName = String.Format("{0}", cbc.MName);
                        contact.LName = String.Format("{0}", cbc.LName);
                        contact.Addr1 = String.Format("{0}", cbc.Addr1);
                        contact.Addr2 = String.Format("{0}", cbc.Addr2);
                        contact.Addr3 = String.Format("{0}", cbc.Addr3);
                        contact.City = String.Format("{0}", cbc.City);
                        contact.State = String.Format("{0}", cbc.State);
                        contact.PCode = String.Format("{0}", cbc.PCode);
                        contact.Country = String.Format("{0}", cbc.Country);
                        contact.Company = String.Format("{0}", cbc.Company);
                        contact.HomePh = String.Format("{0}", cbc.HomePh);
                        contact.MobilePh = String.Format("{0}", cbc.MobilePh);
                        contact.WorkPh = String.Format("{0}", cbc.WorkPh);
                        contact.FaxPh = String.Format("{0}", cbc.FaxPh);
                        contact.EMail = String.Format("{0}", cbc.EMail);
                        contact.Notes = String.Format("{0}", cbc.Notes);

                        Body.Item = contact;
                        break;
                }
                
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = @"http://tempuri.org/Cardfile.xsd")]
	public class PropType {
		
        public string Name = "";

        public string Author = "";

        public string Comments = "";
	}
	
    /// <summary>
    /// Root of a card file. Items holds the cards, and the Card property presents them as an array
    /// under the Card element name for XmlSerializer. Dirty is never written, so a freshly loaded
    /// Cards reports false.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = @"http://tempuri.org/Cardfile.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = @"http://tempuri.org/Cardfile.xsd", IsNullable = false)]
    public class Cards
    {
        /// <summary>
        /// The getter returns a new array on every call, so replacing entries in it does not change
        /// Items, though the CardType objects are shared. The setter replaces the whole contents of
        /// Items.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Card")]
        public CardType[] Card
        {
            get
            {
                return Items.ToArray();
            }
            set
            {
                Items.Clear();
                Items.AddRange(value);
            }
        }

        public PropType Props = new PropType();

        /// <summary>
        /// Serialize and Deserialize carry this through unchanged.
        /// </summary>
        public int NextID = 0;

        /// <summary>
        /// Serialize writes whatever this holds, but Deserialize rejects any file whose Version
        /// text is not exactly 1.0.
        /// </summary>
        public String Version = "1.0";

		[XmlIgnore]
        public Boolean Dirty = false;

		[XmlIgnore]
        public CardCollection Items = new CardCollection();

    }

}
#endregion

// Custom code for this stuff
namespace CardfileCE
{
    /// <summary>
    /// Hand-written reader and writer for the card file format. Every working method is static, and
    /// the instance constructor does nothing.
    /// </summary>
    public class CardSerializer
    {
        public CardSerializer()
        {
        }

        /// <summary>
        /// Builds the whole document in memory before a single Save call, so nothing reaches the
        /// writer if any card throws while being serialized. Root children go out as Props, NextID,
        /// Version, then one Card per entry in Items. Deserialize finds each of them by name, so
        /// loading does not depend on this order.
        /// </summary>
        public static void Serialize(ref StreamWriter writer, Cards cards)
        {
            // Create outer node and set it up
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement nodCards = xmlDoc.CreateElement("Cards");
            xmlDoc.AppendChild(nodCards);

            // An attribute in the reserved xmlns namespace becomes a namespace declaration, here
            // xmlns:xsd on the root.
            XmlAttribute xa = xmlDoc.CreateAttribute("xmlns", "xsd", "http://www.w3.org/2000/xmlns/");
            xa.Value = "http://www.w3.org/2001/XMLSchema";
            nodCards.Attributes.Append(xa);

            xa = xmlDoc.CreateAttribute("xmlns", "xsi", "http://www.w3.org/2000/xmlns/");
            xa.Value = "http://www.w3.org/2001/XMLSchema-instance";
            nodCards.Attributes.Append(xa);

            // With no prefix, the same reserved namespace gives the default xmlns declaration on
            // the root.
            xa = xmlDoc.CreateAttribute("xmlns", "http://www.w3.org/2000/xmlns/");
            xa.Value = "http://tempuri.org/Cardfile.xsd";
            nodCards.Attributes.Append(xa);

            // Props first
            XmlElement nodProps = xmlDoc.CreateElement("Props");
            nodCards.AppendChild(nodProps);
            SerializeProps(ref xmlDoc, ref nodProps, cards.Props);

            // NextID
            XmlElement nodNextID = xmlDoc.CreateElement("NextID");
            // The counter is stored as decimal text and read back with Convert.ToInt32.
            nodNextID.InnerText = cards.NextID.ToString();
            nodCards.AppendChild(nodNextID);

            // Version
            XmlElement nodVersion = xmlDoc.CreateElement("Version");
            nodVersion.InnerText = cards.Version;
            nodCards.AppendChild(nodVersion);

            SerializeCards(ref xmlDoc, ref nodCards, cards.Items);

            xmlDoc.Save(writer);
        }

        /// <summary>
        /// Writes the three file properties as Name, Author and Comments children, each escaped
        /// with Entitize; a null property value throws inside Entitize.
        /// </summary>
        private static void SerializeProps(ref XmlDocument xdoc, ref XmlElement nodProps, PropType props)
        {
            XmlElement nodName = xdoc.CreateElement("Name");
            nodName.InnerText = Entitize(props.Name);
            nodProps.AppendChild(nodName);

            XmlElement nodAuthor = xdoc.CreateElement("Author");
            nodAuthor.InnerText = Entitize(props.Author);
            nodProps.AppendChild(nodAuthor);

            XmlElement nodComments = xdoc.CreateElement("Comments");
            nodComments.InnerText = Entitize(props.Comments);
            nodProps.AppendChild(nodComments);
        }

        /// <summary>
        /// Writes one Card element per entry, in collection order, each holding a Header element
        /// followed by a Body element.
        /// </summary>
        private static void SerializeCards(ref XmlDocument xdoc, ref XmlElement nodRoot, CardCollection cards)
        {
            foreach (CardType card in cards)
            {
                XmlElement nodCard = xdoc.CreateElement("Card");
                nodRoot.AppendChild(nodCard);

                SerializeHeader(ref xdoc, ref nodCard, card.Header);
                SerializeBody(ref xdoc, ref nodCard, card.Header.Type, card.Body);
            }
        }

        /// <summary>
        /// Writes Name (escaped), ID, Type, Created and Updated as child text. Type is written as
        /// the enum's name, which DeserializeHeader matches against Note, Image and Contact.
        /// </summary>
        private static void SerializeHeader(ref XmlDocument xdoc, ref XmlElement nodCard, CardTypeHeader header)
        {
            XmlElement nodHeader = xdoc.CreateElement("Header");
            nodCard.AppendChild(nodHeader);

            XmlElement nodName = xdoc.CreateElement("Name");
            nodName.InnerText = Entitize(header.Name);
            nodHeader.AppendChild(nodName);

            XmlElement nodID = xdoc.CreateElement("ID");
            nodID.InnerText = header.ID.ToString();
            nodHeader.AppendChild(nodID);

            XmlElement nodType = xdoc.CreateElement("Type");
            nodType.InnerText = header.Type.ToString();
            nodHeader.AppendChild(nodType);

            XmlElement nodCreated = xdoc.CreateElement("Created");
            nodCreated.InnerText = string.Format("{0}{1}", header.Created.ToString("s"), header.Created.ToString("zzz"));
            nodHeader.AppendChild(nodCreated);

            XmlElement nodUpdated = xdoc.CreateElement("Updated");
            nodUpdated.InnerText = string.Format("{0}{1}", header.Updated.ToString("s"), header.Updated.ToString("zzz"));
            nodHeader.AppendChild(nodUpdated);
        }

        /// <summary>
        /// The element written inside Body comes from the header's Type, not from Item's runtime
        /// type, so Item must match Type or the cast in the chosen method throws. A Type outside
        /// the three cases writes an empty Body, which loads back with a null Item.
        /// </summary>
        private static void SerializeBody(ref XmlDocument xdoc, ref XmlElement nodCard, CardTypeHeaderType type, CardTypeBody body)
        {
            XmlElement nodBody = xdoc.CreateElement("Body");
            nodCard.AppendChild(nodBody);

            switch (type)
            {
                case CardTypeHeaderType.Note:
                    SerializeNote(ref xdoc, ref nodBody, body);
                    break;
                case CardTypeHeaderType.Image:
                    SerializeImage(ref xdoc, ref nodBody, body);
                    break;
                case CardTypeHeaderType.Contact:
                    SerializeContact(ref xdoc, ref nodBody, body);
                    break;
            }
        }
        private static void SerializeNote(ref XmlDocument xdoc, ref XmlElement nodBdy, CardTypeBody body)
        {
            XmlElement nodNote = xdoc.CreateElement("Note");
            // Entitize escapes markup characters and InnerText escapes them again, so "<" is
            // stored as "&amp;lt;". On load, InnerText undoes one step and DeEntitize the other,
            // so the two calls must stay paired.
            nodNote.InnerText = Entitize((string)body.Item);
            nodBdy.AppendChild(nodNote);
        }

        /// <summary>
        /// Base64 output uses only letters, digits, plus, slash and equals, so it needs no Entitize
        /// step. The offset and length cover the entire array.
        /// </summary>
        private static void SerializeImage(ref XmlDocument xdoc, ref XmlElement nodBdy, CardTypeBody body)
        {
            XmlElement nodImage = xdoc.CreateElement("Image");
            nodImage.InnerText = Convert.ToBase64String((byte[])body.Item, 0, ((byte[])body.Item).GetLength(0));
            nodBdy.AppendChild(nodImage);
        }

        /// <summary>
        /// Writes the seventeen contact fields in a fixed order, each through Entitize. Item must
        /// be a CardTypeBodyContact whose fields are not null.
        /// </summary>
        private static void SerializeContact(ref XmlDocument xdoc, ref XmlElement nodBdy, CardTypeBody body)
        {
            // Create the contact node
            XmlElement nodContact = xdoc.CreateElement("Contact");
            nodBdy.AppendChild(nodContact);

            // Set some shorthands
            CardTypeBodyContact contact = (CardTypeBodyContact)body.Item;

            XmlElement nodSubNode = xdoc.CreateElement("FName");
            nodSubNode.InnerText = Entitize(contact.FName);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("MName");
            nodSubNode.InnerText = Entitize(contact.MName);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("LName");
            nodSubNode.InnerText = Entitize(contact.LName);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("Addr1");
            nodSubNode.InnerText = Entitize(contact.Addr1);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("Addr2");
            nodSubNode.InnerText = Entitize(contact.Addr2);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("Addr3");
            nodSubNode.InnerText = Entitize(contact.Addr3);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("City");
            nodSubNode.InnerText = Entitize(contact.City);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("State");
            nodSubNode.InnerText = Entitize(contact.State);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("PCode");
            nodSubNode.InnerText = Entitize(contact.PCode);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("Country");
            nodSubNode.InnerText = Entitize(contact.Country);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("Company");
            nodSubNode.InnerText = Entitize(contact.Company);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("HomePh");
            nodSubNode.InnerText = Entitize(contact.HomePh);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("MobilePh");
            nodSubNode.InnerText = Entitize(contact.MobilePh);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("WorkPh");
            nodSubNode.InnerText = Entitize(contact.WorkPh);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("FaxPh");
            nodSubNode.InnerText = Entitize(contact.FaxPh);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("EMail");
            nodSubNode.InnerText = Entitize(contact.EMail);
            nodContact.AppendChild(nodSubNode);
            nodSubNode = xdoc.CreateElement("Notes");
            nodSubNode.InnerText = Entitize(contact.Notes);
            nodContact.AppendChild(nodSubNode);
        }

        /// <summary>
        /// Loads the whole stream into an XmlDocument, then makes two passes over the root's
        /// children. The first pass only checks the version, and the second fills Props, NextID and
        /// the card list. The root element's name is not checked, and any child other than Version,
        /// Card, Props and NextID is skipped.
        /// </summary>
        public static Cards Deserialize(ref FileStream stream)
        {
            Cards cards = new Cards();

            // Figure out if it's a cards file
            XmlDocument xdoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // file.
            xdoc.XmlResolver = null;
            xdoc.Load(stream);

            // First we need to find the version, then go on from there
            Boolean bFoundVersion = false;
            XmlNodeList xnl = xdoc.DocumentElement.ChildNodes;
            foreach (XmlNode xn in xnl)
            {
                // Both the element name and its text must match exactly and case-sensitively. A
                // Version of 1.00, or 1.0 with surrounding whitespace, fails the check and leads
                // to VersionNotFoundException.
                if ((string.Compare(xn.Name, "Version", false) == 0) &&
                    (string.Compare(xn.InnerText, "1.0", false) == 0))
                {
                    bFoundVersion = true;
                    break;
                }
            }

            // Did I find the version?
            if (!bFoundVersion)
                throw (new System.Data.VersionNotFoundException("Incompatible card file."));

            // Save the version
            cards.Version = "1.0";

            // Read the cards
            XmlNodeList xnlCards = xdoc.DocumentElement.ChildNodes;
            // Cards are appended in document order, so the saved order survives a round trip. A
            // later Props or NextID element overwrites an earlier one.
            foreach (XmlNode xnCross in xnlCards)
            {
                if (string.Compare(xnCross.Name, "Card", false) == 0)
                {
                    cards.Items.Add(DeserializeCard(xnCross));
                }
                else if (string.Compare(xnCross.Name, "Props", false) == 0)
                {
                    cards.Props = DeserializeProps(xnCross);
                }
                else if (string.Compare(xnCross.Name, "NextID", false) == 0)
                {
                    // Non-numeric or empty text here throws FormatException and aborts the load.
                    cards.NextID = Convert.ToInt32(xnCross.InnerText);
                }
            }

            return cards;
        }

        /// <summary>
        /// Children other than Header and Body are ignored. A missing one keeps the default from
        /// the CardType constructor, such as ID -1 or a null Item.
        /// </summary>
        private static CardType DeserializeCard(XmlNode nodCard)
        {
            CardType card = new CardType();

            XmlNodeList xnlNodes = nodCard.ChildNodes;
            foreach (XmlNode xnCrossNode in xnlNodes)
            {
                if (string.Compare(xnCrossNode.Name, "Header", false) == 0)
                {
                    card.Header = DeserializeHeader(xnCrossNode);
                }
                else if (string.Compare(xnCrossNode.Name, "Body", false) == 0)
                {
                    card.Body = DeserializeBody(xnCrossNode);
                }
            }

            return card;
        }

        /// <summary>
        /// Fields absent from the file keep CardTypeHeader's defaults. ID goes through
        /// Convert.ToInt32 and the dates through DateTime.Parse, so malformed text throws and
        /// aborts the whole load.
        /// </summary>
        private static CardTypeHeader DeserializeHeader(XmlNode nodHeader)
        {
            CardTypeHeader header = new CardTypeHeader();

            XmlNodeList xnlValues = nodHeader.ChildNodes;
            foreach (XmlNode xnCrossValue in xnlValues)
            {
                if (string.Compare(xnCrossValue.Name, "Name", false) == 0)
                {
                    header.Name = DeEntitize(xnCrossValue.InnerText);
                }
                else if (string.Compare(xnCrossValue.Name, "ID", false) == 0)
                {
                    header.ID = Convert.ToInt32(xnCrossValue.InnerText);
                }
                else if (string.Compare(xnCrossValue.Name, "Type", false) == 0)
                {
                    // Only the exact names Note, Image and Contact are recognized; any other text
                    // leaves Type at the enum's default value.
                    if (string.Compare(xnCrossValue.InnerText, "Note", false) == 0)
                    {
                        header.Type = CardTypeHeaderType.Note;
                    }
                    else if (string.Compare(xnCrossValue.InnerText, "Image", false) == 0)
                    {
                        header.Type = CardTypeHeaderType.Image;
                    }
                    else if (string.Compare(xnCrossValue.InnerText, "Contact", false) == 0)
                    {
                        header.Type = CardTypeHeaderType.Contact;
                    }
                }
                else if (string.Compare(xnCrossValue.Name, "Created", false) == 0)
                {
                    // The stored offset lets DateTime.Parse convert the time to the local zone of
                    // the machine doing the load.
                    header.Created = DateTime.Parse(xnCrossValue.InnerText);
                }
                else if (string.Compare(xnCrossValue.Name, "Updated", false) == 0)
                {
                    header.Updated = DateTime.Parse(xnCrossValue.InnerText);
                }
            }

            return header;
        }

        /// <summary>
        /// Unlike the other readers this one is strict: any child of Body or of a Contact whose
        /// name it does not know raises ArgumentOutOfRangeException. A comment node counts as such
        /// a child because its name is #comment. The Item kind comes from the element name alone,
        /// separate from the header's Type, and if Body has several children the last one wins.
        /// </summary>
        private static CardTypeBody DeserializeBody(XmlNode nodBody)
        {
            CardTypeBody body = new CardTypeBody();

            XmlNodeList xnlChildren = nodBody.ChildNodes;
            foreach (XmlNode xnCross in xnlChildren)
            {
                if (string.Compare(xnCross.Name, "Note", false) == 0)
                {
                    body.Item = String.Format("{0}", DeEntitize(xnCross.InnerText));
                }
                else if (string.Compare(xnCross.Name, "Image", false) == 0)
                {
                    // Text that is not valid Base64 throws FormatException.
                    body.Item = Convert.FromBase64String(xnCross.InnerText);
                }
                else if (string.Compare(xnCross.Name, "Contact", false) == 0)
                {
                    CardTypeBodyContact contact = new CardTypeBodyContact();
                    XmlNodeList xnlContactNodes = xnCross.ChildNodes;
                    foreach (XmlNode xnContactNode in xnlContactNodes)
                    {
                        if (string.Compare(xnContactNode.Name, "FName", false) == 0)
                        {
                            contact.FName = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "MName", false) == 0)
                        {
                            contact.MName = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "LName", false) == 0)
                        {
                            contact.LName = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "Addr1", false) == 0)
                        {
                            contact.Addr1 = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "Addr2", false) == 0)
                        {
                            contact.Addr2 = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "Addr3", false) == 0)
                        {
                            contact.Addr3 = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "City", false) == 0)
                        {
                            contact.City = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "State", false) == 0)
                        {
                            contact.State = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "PCode", false) == 0)
                        {
                            contact.PCode = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "HomePh", false) == 0)
                        {
                            contact.HomePh = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "WorkPh", false) == 0)
                        {
                            contact.WorkPh = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "MobilePh", false) == 0)
                        {
                            contact.MobilePh = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "FaxPh", false) == 0)
                        {
                            contact.FaxPh = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "Company", false) == 0)
                        {
                            contact.Company = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "Country", false) == 0)
                        {
                            contact.Country = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "EMail", false) == 0)
                        {
                            contact.EMail = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else if (string.Compare(xnContactNode.Name, "Notes", false) == 0)
                        {
                            contact.Notes = String.Format("{0}", DeEntitize(xnContactNode.InnerText));
                        }
                        else
                        {
                            throw (new ArgumentOutOfRangeException("Unknown contact data type"));
                        }

                        // Assigned inside the loop, so a Contact element with no children leaves
                        // Item null rather than holding an empty contact.
                        body.Item = contact;
                    }
                }
                else
                {
                    throw (new ArgumentOutOfRangeException("Unknown card type"));
                }
            }

            return body;
        }

        /// <summary>
        /// Reads Name, Author and Comments and ignores other children; any missing one stays an
        /// empty string.
        /// </summary>
        private static PropType DeserializeProps(XmlNode nodProps)
        {
            PropType props = new PropType();

            XmlNodeList xnlProps = nodProps.ChildNodes;
            foreach (XmlNode xnCross in xnlProps)
            {
                if (string.Compare(xnCross.Name, "Name", false) == 0)
                {
                    props.Name = DeEntitize(xnCross.InnerText);
                }
                else if (string.Compare(xnCross.Name, "Author", false) == 0)
                {
                    props.Author = DeEntitize(xnCross.InnerText);
                }
                else if (string.Compare(xnCross.Name, "Comments", false) == 0)
                {
                    props.Comments = DeEntitize(xnCross.InnerText);
                }
            }

            return props;
        }

        /// <summary>
        /// Replaces &amp; first so the ampersands in the entities added afterwards are not escaped
        /// a second time; with &amp; last, &lt; would end up as &amp;amp;lt;. strRaw must not be
        /// null.
        /// </summary>
        public static string Entitize(string strRaw)
        {
            string res = strRaw.Replace("&", "&amp;");
            string res1 = res.Replace("<", "&lt;");
            string res2 = res1.Replace(">", "&gt;");
            string res3 = res2.Replace("'", "&apos;");
            return res3.Replace("\"", "&quot;");
        }

        /// <summary>
        /// Replaces &amp;amp; last so text that was literally &amp;lt; before saving comes back
        /// unchanged. Entitize turned it into &amp;amp;lt;, the first four replacements find
        /// nothing to change in that, and the last one restores &amp;lt;. Doing &amp;amp; first
        /// would turn it into &lt; instead.
        /// </summary>
        public static string DeEntitize(string strEntitized)
        {
            string res = strEntitized.Replace("&lt;", "<");
            string res1 = res.Replace("&gt;", ">");
            string res2 = res1.Replace("&apos;", "'");
            string res3 = res2.Replace("&quot;", "\"");
            return res3.Replace("&amp;", "&");
        }

    }
}
