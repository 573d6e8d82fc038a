/*
 * A two-column cell that stores column texts per key and shows the pair for a chosen key. Texts
 * are added or replaced per column with AddOrUpdate, and TryShowTexts copies them into the labels.
 */
using System.Collections.Concurrent;
using Xamarin.Forms;

namespace SmartClient.UI.Controls
{
    internal class SwitchableTwoColViewCell<TKey> : TwoColViewCell
    {
        /// <summary>
        /// Concurrent maps let texts be added from several threads.
        /// </summary>
        private readonly ConcurrentDictionary<TKey, string> col1TextsByKey;
        private readonly ConcurrentDictionary<TKey, string> col2TextsByKey;

        public SwitchableTwoColViewCell(NamedSize col1Size, NamedSize col2Size, bool isCellEnabled = false,
           Color? col1TextColor = null, Color? col2TextColor = null) : base(col1Size, col2Size, isCellEnabled, col1TextColor, col2TextColor)
        {
            col1TextsByKey = new ConcurrentDictionary<TKey, string>();
            col2TextsByKey = new ConcurrentDictionary<TKey, string>();
        }

        public void AddOrUpdateCol1Text(TKey key, string value)
        {
            // An existing entry for the key is replaced by the new value.
            col1TextsByKey.AddOrUpdate(key, value, (col1Key, s) => value);
        }
        
        public void AddOrUpdateCol2Text(TKey key, string value)
        {
            col2TextsByKey.AddOrUpdate(key, value, (col2Key, s) => value);
        }

        public void TryShowTexts(TKey key)
        {
            string currentCol1Text; 
            string currentCol2Text; 

            // Labels change only when both maps hold the key; for example, after only
            // AddOrUpdateCol1Text(k, "x"), TryShowTexts(k) leaves both columns as they were.
            if (col1TextsByKey.TryGetValue(key, out currentCol1Text)
                && col2TextsByKey.TryGetValue(key, out currentCol2Text))
            {
                Col1Text = currentCol1Text;
                Col2Text = currentCol2Text;
            }
        }

    }
}
