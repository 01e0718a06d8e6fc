/*
 * Pairs a value with its display form for use in lists; the text shown for an item comes from
 * ToString, which returns the display.
 */
namespace Elderel.Controller
{
    /// <summary>
    /// 列表item对象
    /// </summary>
    /// <typeparam name="V"></typeparam>
    /// <typeparam name="D"></typeparam>
    public class ListItem<V, D>
    {
        private V _value = default(V);
        private D _display = default(D);
        public ListItem(V value, D display)
        {
            _value = value;
            _display = display;
        }

        public V Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public D Display
        {
            get { return _display; }
            set { _display = value; }
        }

        /// <summary>
        /// The display must be non-null here, because ToString is called on it directly and throws
        /// for a null display.
        /// </summary>
        public override string ToString()
        {
            return _display.ToString();
        }
    }
}
