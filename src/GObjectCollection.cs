using System;
using System.Collections;

namespace ALLATRO.OA.Assistant.Widgets.Control
{
    /// <summary>
    /// GComboBox 的项集合。每次更改后通知所属组合框刷新下拉列表；所属组合框 Sorted 为 true 时保持排序。
    /// </summary>
    public class GObjectCollection : IList
    {
        private readonly GComboBox owner;
        private readonly ArrayList items = new ArrayList();

        public GObjectCollection(GComboBox owner)
        {
            this.owner = owner;
        }

        public object this[int index]
        {
            get { return items[index]; }
            set
            {
                items[index] = value;
                if (owner.Sorted)
                {
                    Sort();
                }
                else
                {
                    owner.EndUpdate();
                }
            }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// 添加项；排序时插入到按文本排序的位置。
        /// </summary>
        /// <returns>项所在的索引</returns>
        public int Add(object item)
        {
            int index = owner.Sorted ? SortedIndex(item) : items.Count;
            items.Insert(index, item);
            owner.EndUpdate();
            return index;
        }

        /// <summary>
        /// 插入项；排序时位置由排序决定。
        /// </summary>
        public void Insert(int index, object item)
        {
            if (owner.Sorted)
            {
                Add(item);
                return;
            }
            items.Insert(index, item);
            owner.EndUpdate();
        }

        public void Remove(object item)
        {
            items.Remove(item);
            owner.EndUpdate();
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
            owner.EndUpdate();
        }

        public void Clear()
        {
            items.Clear();
            owner.EndUpdate();
        }

        public bool Contains(object item)
        {
            return items.Contains(item);
        }

        public int IndexOf(object item)
        {
            return items.IndexOf(item);
        }

        public void CopyTo(Array array, int index)
        {
            items.CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        /// <summary>
        /// 按项文本排序；所属组合框的 Sorted 变为 true 时调用。
        /// </summary>
        internal void Sort()
        {
            object[] unsorted = items.ToArray();
            items.Clear();
            foreach (object item in unsorted)
            {
                items.Insert(SortedIndex(item), item);
            }
            owner.EndUpdate();
        }

        /// <summary>
        /// 按文本排序时项应插入的位置：在文本相同的项之后，所以相同文本保持添加顺序。
        /// </summary>
        private int SortedIndex(object item)
        {
            string text = owner.GetItemText(item);
            int index = items.Count;
            while (index > 0 && string.Compare(owner.GetItemText(items[index - 1]), text, StringComparison.CurrentCulture) > 0)
            {
                index--;
            }
            return index;
        }
    }
}
