/*
 * Pairs a value with a display object for list controls that show items by calling ToString.
 */
namespace Elderel.controllerLibrary
{
    /// <summary>
    /// Value is what code reads back from the selected item; Display is what the list shows. Both
    /// can be replaced after construction.
    /// </summary>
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

        public override string ToString()
        {
            // The list shows the display object's own text.
            return _display.ToString();
        }
    }
}
