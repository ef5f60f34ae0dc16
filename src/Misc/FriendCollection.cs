/*
 * Holds friends in a Hashtable keyed by their Uin, so lookups, Contains and Remove all go through
 * the Uin rather than the friend object. Adding a friend whose Uin is already present replaces the
 * earlier entry.
 */
namespace Jallevex.QQ.QQCore.Misc
{
    using Jallevex.QQ.QQCore.Bean;
    using System;
    using System.Collections;
    using System.Runtime;

    public class FriendCollection
    {
        private string name;
        private readonly Hashtable hash = new Hashtable();

        public QQFriend this[Uin uin] => (QQFriend) this.hash[uin];

        /// <summary>
        /// Live view of the table's keys, so it reflects later Add and Remove calls.
        /// </summary>
        public ICollection Uins => this.hash.Keys;

        public string Name
        {
            get => this.name;
            set => this.name = value;
        }

        public bool IsEmpty => (this.hash.Count == 0);

        public void Add(QQFriend friend)
        {
            this.hash[friend.Uin] = friend;
        }

        public bool Contains(QQFriend friend)
        {
            return this.hash.Contains(friend.Uin);
        }

        public bool Contains(Uin uin)
        {
            return this.hash.Contains(uin);
        }

        public void Remove(Uin uin)
        {
            this.hash.Remove(uin);
        }
    }
}
