using System;
using System.Windows.Forms;

namespace TelneTo.UI
{
    /// <summary>
    /// Event data carrying a name and a flag.
    /// </summary>
    public class NamedFlagEventArgs : EventArgs
    {
        /// <summary>
        /// The name is fixed at construction; only the flag can change.
        /// </summary>
        private readonly string name;
        
        private bool isChecked;

        /// <summary>
        /// Creates a new instance of NamedFlagEventArgs.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="isChecked">The initial flag value.</param>
        public NamedFlagEventArgs(string name, bool isChecked)
        {
            this.name = name;
            // The flag has a public setter, so a handler can change it and the code that raised
            // the event can read the result afterwards.
            IsChecked = isChecked;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get => name;
        }

        /// <summary>
        /// Accesses the flag.
        /// </summary>
        public bool IsChecked
        {
            get => isChecked;
            set => isChecked = value;
        }
    }
}
