/*
 * Typed list of CardType objects built on CollectionBase, used as the store behind Cards.Items.
 * Every change goes straight to InnerList, so CollectionBase's OnInsert, OnRemove and OnValidate
 * hooks are not called.
 */
using System;
using System.Collections;

namespace CardfileCE 
{
    #region Card Collection
    public class CardCollection : System.Collections.CollectionBase
    {
        public CardCollection()
            : base()
        {

        }

        public CardCollection(CardType[] arr)
            : this()
        {
            AddRange(arr);
        }

        /// <summary>
        /// Adds the same CardType objects as rhs, not copies, so an edit to a card shows in both
        /// collections. A null rhs gives an empty collection.
        /// </summary>
        public CardCollection(CardCollection rhs)
            : this()
        {
            if (rhs != null)
            {
                foreach (CardType cardSrc in rhs)
                    Add(cardSrc);
            }

        }
        public CardType this[int index]
        {
            get
            {
                return (CardType)base.InnerList[index];
            }
        }

        public void Add(CardType item)
        {
            base.InnerList.Add(item);
        }

        public void AddRange(CardType[] items)
        {
            base.InnerList.AddRange(items);
        }

        /// <summary>
        /// Removes only the first entry that is the same object, since CardType does not override
        /// Equals; an absent item is ignored.
        /// </summary>
        public void Remove(CardType item)
        {
            base.InnerList.Remove(item);
        }

        public int IndexOf(CardType item)
        {
            return base.InnerList.IndexOf(item);
        }

        public void Insert(int index, CardType item)
        {
            base.InnerList.Insert(index, item);
        }
        #endregion

        /// <summary>
        /// Scans every card and keeps the last match, so with duplicate IDs the later card wins;
        /// null means no card matched. An exception during the scan is caught, and any match found
        /// before it is returned.
        /// </summary>
        public CardType FindByID(int id)
        {
            CardType cardFound = null;
            try
            {
                foreach (CardType card in base.InnerList)
                {
                    if (card.Header.ID == id)
                        cardFound = card;
                }
            }
            catch (Exception)
            {

            }
            return cardFound;
        }

        // Converts to an array. Callers use this
        // to set up serialization
        public CardType[] ToArray()
        {
            return (CardType[])base.InnerList.ToArray(typeof(CardType));
        }
    }
}
