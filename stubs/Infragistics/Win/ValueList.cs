// Stands in for Infragistics.Win.ValueList / ValueListItem / ValueListsCollection (value-to-text lists of
// the Infragistics WinForms suite), written from the callers.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class ValueListItem
    {
        public ValueListItem() { }

        public ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            DisplayText = displayText;
        }

        public object DataValue { get; set; }
        public string DisplayText { get; set; }
        public CheckState CheckState { get; set; }
        public Appearance Appearance { get; set; }
        public object Tag { get; set; }

        public override string ToString()
        {
            return DisplayText ?? (DataValue == null ? string.Empty : DataValue.ToString());
        }
    }

    public class ValueListItemsCollection : IEnumerable<ValueListItem>
    {
        private readonly List<ValueListItem> items = new List<ValueListItem>();

        public ValueListItem Add(object dataValue, string displayText)
        {
            var item = new ValueListItem(dataValue, displayText);
            items.Add(item);
            return item;
        }

        public ValueListItem Add(ValueListItem item)
        {
            items.Add(item);
            return item;
        }

        public int Count { get { return items.Count; } }
        public ValueListItem this[int index] { get { return items[index]; } }
        public void Clear() { items.Clear(); }

        public IEnumerator<ValueListItem> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class ValueList
    {
        public ValueList() : this(null) { }

        public ValueList(string key)
        {
            Key = key;
            ValueListItems = new ValueListItemsCollection();
        }

        public string Key { get; set; }
        public ValueListItemsCollection ValueListItems { get; private set; }
        public ValueListDisplayStyle DisplayStyle { get; set; }

        /// <summary>The text the list shows for <paramref name="dataValue"/>; the value's own text when no item matches.</summary>
        internal string GetDisplayText(object dataValue)
        {
            foreach (var item in ValueListItems)
                if (Equals(item.DataValue, dataValue))
                    return DisplayStyle == ValueListDisplayStyle.DataValue ? (dataValue ?? "").ToString() : item.DisplayText;
            return dataValue == null ? string.Empty : dataValue.ToString();
        }
    }

    public class ValueListsCollection : IEnumerable<ValueList>
    {
        private readonly List<ValueList> lists = new List<ValueList>();

        public ValueList Add(string key)
        {
            var existing = this[key];
            if (existing != null) return existing;
            var list = new ValueList(key);
            lists.Add(list);
            return list;
        }

        public ValueList this[string key]
        {
            get { return lists.Find(l => string.Equals(l.Key, key, System.StringComparison.OrdinalIgnoreCase)); }
        }

        public ValueList this[int index] { get { return lists[index]; } }
        public int Count { get { return lists.Count; } }
        public bool Exists(string key) { return this[key] != null; }

        public IEnumerator<ValueList> GetEnumerator() { return lists.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return lists.GetEnumerator(); }
    }
}
