/*
 * Shows the panel only while it is both expanded and available, so either flag can hide it without
 * losing the other's state.
 */
using System.Windows.Forms;

namespace TelneTo.UI
{    
    public class CollapsiblePanel : Panel
    {
        /// <summary>
        /// Both flags start true, so a new panel is visible.
        /// </summary>
        private bool isExpanded = true;

        private bool isAvailable = true;
              
        public CollapsiblePanel()
        {}

        public bool IsAvailable
        {
            get => isAvailable;
            set
            {
                isAvailable = value;
                Visible = isExpanded && isAvailable;
            }
        }

        public bool IsExpanded
        {
            get => isExpanded;
            set
            {
                isExpanded = value;
                Visible = isExpanded && isAvailable;
            }
        }            
    }
}
