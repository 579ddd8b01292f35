/*
 * Tests CardSerializer and the CardType copy constructor directly, without the UI. Load writes the
 * given XML to a temp file, reads it back through Deserialize and deletes the file even when
 * reading throws. The rule cases map each kind of bad file to the exception it raises, check what
 * a save-and-load round trip keeps, and check what a card copy duplicates.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace CardfileCE.Tests
{
    /// <summary>
    /// The card file and card copy rules that Open, Save and Copy rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// The file is closed and deleted in finally, so cases that throw leave no temp file
        /// behind.
        /// </summary>
        private static Cards Load(string xml)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            FileStream r = new FileStream(path, FileMode.Open);
            try
            {
                return CardSerializer.Deserialize(ref r);
            }
            finally
            {
                r.Close();
                File.Delete(path);
            }
        }

        /// <summary>
        /// The error types by case: no Version gives VersionNotFoundException, an unknown body or
        /// contact element gives ArgumentOutOfRangeException, a non-numeric NextID gives
        /// FormatException, and an unclosed root gives XmlException.
        /// </summary>
        [Theory]
        [InlineData("<Cards><NextID>1</NextID></Cards>", typeof(System.Data.VersionNotFoundException))]
        [InlineData("<Cards><Version>1.0</Version><Card><Body><Sketch /></Body></Card></Cards>", typeof(ArgumentOutOfRangeException))]
        [InlineData("<Cards><Version>1.0</Version><Card><Body><Contact><Pager /></Contact></Body></Card></Cards>", typeof(ArgumentOutOfRangeException))]
        [InlineData("<Cards><Version>1.0</Version><NextID>many</NextID></Cards>", typeof(FormatException))]
        [InlineData("<Cards><Version>1.0</Version>", typeof(System.Xml.XmlException))]
        public void DeserializeRejectsBadFiles(string xml, Type error)
        {
            Assert.Throws(error, delegate { Load(xml); });
        }

        [Fact]
        public void SerializeKeepsHeaderIdAndDatesToTheSecond()
        {
            Cards cards = new Cards();
            cards.NextID = 8;
            CardType card = new CardType();
            card.Header.ID = 7;
            card.Header.Type = CardTypeHeaderType.Image;
            // The 500 ms part is dropped on the round trip, so 23:59:58.500 comes back as
            // 23:59:58. DateTime equality ignores Kind.
            card.Header.Created = new DateTime(2020, 2, 29, 23, 59, 58, 500, DateTimeKind.Local);
            card.Header.Updated = new DateTime(2021, 1, 1, 0, 0, 1, DateTimeKind.Local);
            card.Body.Item = new byte[] { 0, 1, 254, 255 };
            cards.Items.Add(card);

            MemoryStream buffer = new MemoryStream();
            StreamWriter w = new StreamWriter(buffer);
            CardSerializer.Serialize(ref w, cards);
            // Flush pushes the writer's buffered text into the stream before it is read back as
            // UTF-8.
            w.Flush();
            CardType back = Load(Encoding.UTF8.GetString(buffer.ToArray())).Items[0];

            Assert.Equal(7, back.Header.ID);
            Assert.Equal(new DateTime(2020, 2, 29, 23, 59, 58), back.Header.Created);
            Assert.Equal(new DateTime(2021, 1, 1, 0, 0, 1), back.Header.Updated);
            Assert.Equal(new byte[] { 0, 1, 254, 255 }, (byte[])back.Body.Item);
        }

        [Fact]
        public void CopyIsDeepWithNoId()
        {
            CardType image = new CardType();
            image.Header.ID = 3;
            image.Header.Type = CardTypeHeaderType.Image;
            image.Body.Item = new byte[] { 1, 2 };
            CardType contact = new CardType();
            contact.Header.Type = CardTypeHeaderType.Contact;
            contact.Body.Item = new CardTypeBodyContact();
            ((CardTypeBodyContact)contact.Body.Item).FName = "Ann";

            CardType imageCopy = new CardType(image);
            CardType contactCopy = new CardType(contact);
            ((byte[])image.Body.Item)[0] = 9;
            ((CardTypeBodyContact)contact.Body.Item).FName = "Bob";

            // The copy's ID is -1. Changing the originals' byte array and contact after copying
            // leaves the copies unchanged, so both bodies are duplicated, not shared.
            Assert.Equal(-1, imageCopy.Header.ID);
            Assert.Equal(new byte[] { 1, 2 }, (byte[])imageCopy.Body.Item);
            Assert.Equal("Ann", ((CardTypeBodyContact)contactCopy.Body.Item).FName);
        }
    }
}
