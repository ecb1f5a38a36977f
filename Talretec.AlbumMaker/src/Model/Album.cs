/*
 * Holds one album's identity, name, description, timestamps and its ordered list of pages.
 */
using System;
using System.Collections.Generic;

namespace Talretec.AlbumMaker.Model
{
    public sealed class Album
    {
        /// <summary>
        /// Id and CreationTime can be set only by a constructor; the other members are public
        /// fields that callers change directly.
        /// </summary>
        public string Id { get; private set; }
        public string Name;
        public string Description;
        public DateTime CreationTime { get; private set; }
        public DateTime LastWriteTime;
        /// <summary>
        /// Starts as an empty list in both constructors, so it is never null after construction.
        /// </summary>
        public List<Page> Pages = new List<Page>();

        /// <summary>
        /// Leaves Description null; the second overload sets it.
        /// </summary>
        public Album(string id, string name, DateTime creationTime, DateTime lastWriteTime)
        {
            this.Id = id;
            this.Name = name;
            this.CreationTime = creationTime;
            this.LastWriteTime = lastWriteTime;
        }
        public Album(string id, string name, string desc, DateTime creationTime, DateTime lastWriteTime)
        {
            this.Id = id;
            this.Name = name;
            this.Description = desc;
            this.CreationTime = creationTime;
            this.LastWriteTime = lastWriteTime;
        }
    }
}
