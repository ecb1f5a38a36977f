namespace Talretec.DataLogic
{
    using System;
    using Talretec.Type;

    /// <summary>
    /// 취소 관리자. 문서마다 하나씩 만들어 기록한 항목을 되돌리고 재시행한다.
    /// Begin/End 사이에 기록한 항목은 한 단계로 묶이고, 묶음은 겹쳐 열 수 있다.
    /// </summary>
    public sealed class UndoManager
    {
        /// <summary>
        /// 기록된 항목 (오래된 순서). 앞의 Position개는 취소할 수 있고, 나머지는 재시행할 수 있다.
        /// </summary>
        private readonly List<UndoItem> collection = List<UndoItem>.Create();

        /// <summary>
        /// 열려 있는 묶음 (마지막이 가장 안쪽)
        /// </summary>
        private readonly List<GroupUndoItem> groups = List<GroupUndoItem>.Create();

        /// <summary>
        /// 취소할 수 있는 항목 수
        /// </summary>
        private int Position { get; set; }

        /// <summary>
        /// 기록된 항목 (열려 있는 묶음은 닫힐 때 들어온다)
        /// </summary>
        public List<UndoItem> Collection
        {
            get { return this.collection; }
        }

        /// <summary>
        /// 취소 가능 여부
        /// </summary>
        public bool IsEnableUndo
        {
            get { return this.Position > 0 || this.HasOpenItems; }
        }

        /// <summary>
        /// 재시행 가능 여부 (열린 묶음에 항목이 있으면 닫히면서 재시행 목록이 지워지므로 불가)
        /// </summary>
        public bool IsEnableRedo
        {
            get { return this.Position < this.Collection.Count && !this.HasOpenItems; }
        }

        /// <summary>
        /// 열린 묶음에 항목이 있는지
        /// </summary>
        private bool HasOpenItems
        {
            get
            {
                foreach (GroupUndoItem group in this.groups)
                {
                    if (group.Collection.Count > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 생성자
        /// </summary>
        private UndoManager()
        {
            this.Position = 0;
        }

        /// <summary>
        /// 생성
        /// </summary>
        /// <returns></returns>
        public static UndoManager CreateInstance()
        {
            return new UndoManager();
        }

        /// <summary>
        /// 기록
        /// </summary>
        /// <param name="item">null이면 무시한다</param>
        public void Record(UndoItem item)
        {
            this.Record(item, false);
        }

        /// <summary>
        /// 기록
        /// </summary>
        /// <param name="item">null이면 무시한다</param>
        /// <param name="merge">바로 앞 항목이 같은 종류면 앞 항목(변경 전 상태)만 남긴다</param>
        public void Record(UndoItem item, bool merge)
        {
            if (item == null)
            {
                return;
            }

            List<UndoItem> target;
            if (this.groups.Count > 0)
            {
                target = this.groups[this.groups.Count - 1].Collection;
            }
            else
            {
                this.ClearRedo();
                target = this.Collection;
            }

            if (merge && target.Count > 0 && target[target.Count - 1].GetType() == item.GetType())
            {
                DisposeItem(item);
                return;
            }

            target.Add(item);
            if (target == this.Collection)
            {
                this.Position = this.Collection.Count;
            }
        }

        /// <summary>
        /// 묶음 시작
        /// </summary>
        public void Begin()
        {
            this.Begin(GroupUndoItem.Create());
        }

        /// <summary>
        /// 주어진 묶음으로 시작
        /// </summary>
        /// <param name="group"></param>
        public void Begin(GroupUndoItem group)
        {
            Debug.AssertThrow(group != null, eErrorCode.NullArgument);
            this.groups.Add(group);
        }

        /// <summary>
        /// 가장 안쪽 묶음을 닫는다. 빈 묶음은 버린다.
        /// </summary>
        public void End()
        {
            if (this.groups.Count == 0)
            {
                return;
            }

            GroupUndoItem group = this.groups[this.groups.Count - 1];
            this.groups.RemoveAt(this.groups.Count - 1);

            if (group.Collection.Count == 0)
            {
                group.Dispose();
                return;
            }
            this.Record(group, false);
        }

        /// <summary>
        /// 취소 실행
        /// </summary>
        public void Undo()
        {
            this.EndAll();
            if (this.Position == 0)
            {
                return;
            }

            this.Position--;
            this.Collection[this.Position].Undo();
        }

        /// <summary>
        /// 재시행 실행
        /// </summary>
        public void Redo()
        {
            this.EndAll();
            if (this.Position >= this.Collection.Count)
            {
                return;
            }

            this.Collection[this.Position].Redo();
            this.Position++;
        }

        /// <summary>
        /// 가장 오래된 항목을 지운다 (메모리 확보용). 기록이 없으면 아무것도 하지 않는다.
        /// </summary>
        public void RemoveFirst()
        {
            if (this.Collection.Count == 0)
            {
                return;
            }

            if (this.Position == 0)
            {
                // 첫 항목이 재시행 쪽이면 뒤 항목들은 그 상태를 전제로 하므로 모두 지운다.
                this.ClearRedo();
                return;
            }

            DisposeItem(this.Collection[0]);
            this.Collection.RemoveAt(0);
            this.Position--;
        }

        /// <summary>
        /// 취소 쪽 항목 중 형식 이름이 typeName인 항목을 묶음 안까지 모두 지운다. 비게 된 묶음도 지운다.
        /// </summary>
        /// <param name="typeName"></param>
        public void RemoveAllPrev(string typeName)
        {
            for (int i = this.Position - 1; i >= 0; i--)
            {
                if (RemoveAll(this.Collection[i], typeName))
                {
                    DisposeItem(this.Collection[i]);
                    this.Collection.RemoveAt(i);
                    this.Position--;
                }
            }
        }

        /// <summary>
        /// item에서 typeName 항목을 지우고, item 자체를 지워야 하면 true
        /// </summary>
        private static bool RemoveAll(UndoItem item, string typeName)
        {
            if (item.GetType().Name == typeName)
            {
                return true;
            }

            GroupUndoItem group = item as GroupUndoItem;
            if (group == null)
            {
                return false;
            }

            for (int i = group.Collection.Count - 1; i >= 0; i--)
            {
                if (RemoveAll(group.Collection[i], typeName))
                {
                    DisposeItem(group.Collection[i]);
                    group.Collection.RemoveAt(i);
                }
            }
            return group.Collection.Count == 0;
        }

        /// <summary>
        /// 열려 있는 묶음을 모두 닫는다 (End 없이 남은 Begin)
        /// </summary>
        private void EndAll()
        {
            while (this.groups.Count > 0)
            {
                this.End();
            }
        }

        /// <summary>
        /// 재시행 쪽 항목을 지운다.
        /// </summary>
        private void ClearRedo()
        {
            while (this.Collection.Count > this.Position)
            {
                DisposeItem(this.Collection[this.Collection.Count - 1]);
                this.Collection.RemoveAt(this.Collection.Count - 1);
            }
        }

        /// <summary>
        /// 지운 항목이 IDisposable이면 해제한다.
        /// </summary>
        private static void DisposeItem(UndoItem item)
        {
            IDisposable disposable = item as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}
