/*
 * Pairs a display string with a value string, for example as a combo box entry.
 */
using System;

namespace Elderel.controllerLibrary.ex
{
    public class ComboxItem
    {
        private String displayMember;
        private String valueMember;

        /// <summary>
        /// With this constructor both properties stay null until set.
        /// </summary>
        public ComboxItem() { }
        public ComboxItem(String displayMember, String valueMemeber)
        {
            this.DisplayMember = displayMember;
            this.ValueMember = valueMemeber;
        }
        public String DisplayMember
        {
            get { return this.displayMember; }
            set { this.displayMember = value; }
        }

        public String ValueMember
        {
            get { return this.valueMember; }
            set { this.valueMember = value; }
        }
    }
}
