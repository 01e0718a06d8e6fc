/*
 * Runs a caller-supplied action behind a modal loading form and hands the action a LoadingArgs
 * object for reporting progress. The static Show overloads create a LoadingHandler with a style,
 * which defaults to None. They then call Load, which builds a LoadingForm from that style and
 * action and shows it as a dialog over the owner. ShowDialog is modal, so Load returns only once
 * that form closes. LoadingArgs carries range, value, state and error, forwards itself to an
 * internal callback on Change, and runs work on the owner form's thread through Execute.
 */
using System;
using System.Windows.Forms;

namespace Elderel.controllerLibrary
{
    public enum LoadingStyle
    {
        None,
        Progress
    }

    public enum LoadingState
    {
        Initializtion,
        Handling,
        Completion,
        Error
    }

    public class LoadingArgs : EventArgs
    {
        int _maxValue;
        int _minValue;
        int _value;
        /// <summary>
        /// Starts at Initializtion; min and value default to 0 and the constructor sets max to 100.
        /// </summary>
        LoadingState mState = LoadingState.Initializtion;
        string _error;

        Action<LoadingArgs> _onChange;

        Form _owner;

        public LoadingArgs()
        {
            MaxValue = 100;
        }

        public int MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        public int MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public LoadingState State
        {
            get { return mState; }
            set { mState = value; }
        }

        public string Error
        {
            get { return _error; }
            set { _error = value; }
        }

        /// <summary>
        /// Passes this instance to the callback if one is set; with no callback the call does
        /// nothing.
        /// </summary>
        public void Change()
        {
            if (OnChange != null)
                OnChange(this);
        }

        internal Action<LoadingArgs> OnChange
        {
            get { return _onChange; }
            set { _onChange = value; }
        }

        internal Form Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        /// <summary>
        /// Owner must be set first. Control.Invoke runs the handler on the owner form's UI thread,
        /// passes the owner form as its argument and blocks until it returns.
        /// </summary>
        public void Execute(Action<object> handler)
        {
            Owner.Invoke((Action<object>)handler, Owner);
        }
    }

    public class LoadingHandler
    {
        LoadingStyle _style;

        public LoadingStyle Style
        {
            get { return _style; }
            set { _style = value; }
        }

        public void Load(Form owner, Action<LoadingArgs> action)
        {
            LoadingForm f = new LoadingForm(Style) { Execute = action };
            f.ShowDialog(owner);
        }

        public static void Show(Form owner, Action<LoadingArgs> action)
        {
            Show(owner, LoadingStyle.None, action);
        }

        public static void Show(Form owner, LoadingStyle style, Action<LoadingArgs> action)
        {
            LoadingHandler v = new LoadingHandler() { Style = style };
            v.Load(owner, action);
        }
    }
}
