/*
 * Keeps the ordered list of shapes and groups and hands out their ids. Add stamps the next value
 * of the Id counter on the form and, for a group, on each nested member depth-first, then appends
 * the form to Collection. The counter starts at 2, and every form added must end up with an id
 * above 1. Dispose passes straight through to the list.
 */
using System;
using System.Linq;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// list of shape and group
    /// </summary>
    public sealed class Forms : Talretec.Util.Publisher, IDisposable
    {
        /// <summary>
        /// Next id to hand out; it grows by one for each form numbered and is never lowered here,
        /// though the public setter can reset it.
        /// </summary>
        private int id = 2;
        public int Id
        {
            get { return id; }
            set
            {
                id = value;
            }
        }

        private List<Form> collection = List<Form>.Create();
        public List<Form> Collection
        {
            get { return collection; }
            set
            {
                Debug.AssertThrow(value != null);
                collection = value;
            }
        }

        public Form this[int index]
        {
            get
            {
                // Only indexes at or past Count give null; any other index goes straight to
                // Collection.
                if (index >= Collection.Count)
                {
                    return null;
                }
                return Collection[index];
            }
        }

        private Forms() { }
        public static Forms Create()
        {
            return new Forms();
        }

        public void Dispose()
        {
            Collection.Dispose();
        }

        /// <summary>
        /// Adds the form with automatic ids, the same as Add(form, true).
        /// </summary>
        public void Add(Form form)
        {
            Add(form, true);
        }

        public void Add(Form form, bool autoId)
        {
            if (form == null)
                return;

            // Example on a fresh list: a shape gets 2, then a group holding two shapes gets 3 and
            // its children get 4 and 5, leaving the counter at 6.
            if (autoId)
            {
                form.Id = Id;
                ++Id;

                Group grp = form as Group;
                if (grp != null)
                {
                    ResetId(grp);
                }
            }
            // With autoId false the caller's id is kept as is, and the counter does not move past
            // it.
            Debug.AssertThrow(1 < form.Id, eErrorCode.OutOfRange);

            Collection.Add(form);
        }

        /// <summary>
        /// 그룹에 속해있는 모든 개체의 ID를 다시 생성하는 함수
        /// </summary>
        private void ResetId(Group group)
        {
            Debug.AssertThrow(group != null);
            // Members are numbered in list order, and each nested group is numbered right before
            // its own members.
            foreach (Form shape in group.Childs)
            {
                shape.Id = Id;
                ++Id;

                Group grp = shape as Group;
                if (grp != null)
                {
                    ResetId(grp);
                }
            }
        }
    }
}
