using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Talretec.Type;
using Talretec.Model.Drawing;
using Talretec.IO;

namespace Talretec.Filter.Drawing
{
    /// <summary>
    /// Ordered list of relationship entries for one part; an entry's position in the list is its
    /// index and becomes its rId through TypeConverter.ToRId.
    /// </summary>
    public sealed class Relationships
    {
        /// <summary>
        /// One relationship entry; type and target are never null, while the referenced object may
        /// be null for entries added with an explicit target.
        /// </summary>
        public sealed class Item
        {
            private readonly int index;
            private readonly string type;
            private readonly string target;
            private readonly object obj;

            public int Index
            {
                get { return index; }
            }
            public string Type
            {
                get { return type; }
            }
            public string Target
            {
                get { return target; }
            }

            public object Object
            {
                get { return obj; }
            }

            /// <summary>
            /// Type and target are required because both are written out for every entry.
            /// </summary>
            private Item(int index, string type, string target, object obj)
            {
                Debug.AssertThrow(type != null);
                Debug.AssertThrow(target != null);

                this.index = index;
                this.type = type;
                this.target = target;
                this.obj = obj;
            }

            /// <summary>
            /// Relationship item 생성
            /// </summary>
            /// <param name="index">index 값(0부터 순차)</param>
            /// <param name="type">Relationship type 값</param>
            /// <param name="target">Target 이름</param>
            /// <param name="obj">binary 데이터</param>
            /// <returns></returns>
            public static Item Create(int index, string type, string target, object obj)
            {
                return new Item(index, type, target, obj);
            }
        }

        private Talretec.Type.List<Item> collection = Talretec.Type.List<Item>.Create();
        public Talretec.Type.List<Item> Collection
        {
            get { return collection; }
        }

        private Relationships()
        {
        }

        public static Relationships Create()
        {
            return new Relationships();
        }

        /// <summary>
        /// 객체 및 타입별로 구별된 target 값을 가진 relation item 추가
        /// 객체가 실제로 보유한 값들을 보고 그에 걸맞는 Target을 구하므로 값이 정상적으로
        /// 제공되는지 여부에 리턴값이 달려 있음
        /// </summary>
        /// <param name="type">Relationship type</param>
        /// <param name="obj">참조할 객체</param>
        /// <param name="creator">객체에에 어울리는 target을 구하는 객체</param>
        /// <returns>추가된(혹은 찾아진) item의 index 값</returns>
        public int Add(string type, object obj, TargetCreator creator)
        {
            Debug.AssertThrow(type != null);
            Debug.AssertThrow(creator != null);

            int tempIndex = Find(obj);
            if (tempIndex == -1)
            {
                // The index is Collection.Count before the add, which keeps indices equal to list
                // positions; the next line relies on this to return the new index.
                Collection.Add(Item.Create(Collection.Count, type, creator.CreateName(obj, GetTypeCount(type)), obj));
                return Collection.Count - 1;
            }
            return tempIndex;
        }

        /// <summary>
        /// target을 직접 지정하여 relation item 추가
        /// </summary>
        /// <param name="type"></param>
        /// <param name="target"></param>
        public void Add(string type, string target)
        {
            Debug.AssertThrow(type != null);
            Debug.AssertThrow(target != null);

            Collection.Add(Item.Create(Collection.Count, type, target, null));
        }

        /// <summary>
        /// 특정 타입의 개수 return
        /// Target 계산용
        /// </summary>
        /// <param name="type">계산할 타입</param>
        /// <returns>타입 count</returns>
        private int GetTypeCount(string type)
        {
            int count = 0;
            foreach(Item item in Collection)
            {
                if (item.Type == type)
                    ++count;
            }
            return count;
        }

        /// <summary>
        /// object에 대한 참조를 검색
        /// </summary>
        /// <param name="obj">사용할 참조</param>
        /// <returns>-1: 참조하지 않음, 이 외: 객체에 대한 참조의 index</returns>
        private int Find(object obj)
        {
            if (obj == null)
                return -1; // 객체 없으면 항상 최초 등록

            int index = 0;
            foreach (Item item in Collection)
            {
                if (object.ReferenceEquals(item.Object, obj))
                    return index;
                ++index;
            }
            return -1;
        }

        /// <summary>
        /// Builds a target name for an object; typeCount is the number of entries of the same type
        /// already present.
        /// </summary>
        public interface TargetCreator
        {
            string CreateName(object obj, int typeCount);
        }
    }
}
