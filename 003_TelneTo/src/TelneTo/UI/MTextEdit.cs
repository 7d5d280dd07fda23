using C1.Win.C1Input;

namespace TelneTo.UI
{
    /// <summary>
    /// Text box of the TelneTo controls, with the names of the fonts the programs choose between.
    /// </summary>
    public class MTextEdit : C1TextBox
    {
        public const string MS_GOSHIC = "MS Gothic";

        public const string MS_SEGOE = "Segoe UI";
    }
}
