/*
 * Sorts the program's messages into four kinds: an OK box that returns its DialogResult,
 * information, warning and error notices that return nothing, and confirmations that return a
 * bool. Several names share each kind.
 */
using System.Windows.Forms;

/// <summary>
/// The program's message boxes under the names its files call them by; each forwards to
/// MessageDialog (Msf.Geometry), which shows the text parts one per line under the shared caption.
/// </summary>
internal static class MessageHelper
{
    /// <summary>
    /// Fixes the buttons to OK and the icon to Information, and passes the text parts on unchanged.
    /// </summary>
    internal static DialogResult ShowMessage(params string[] text)
    {
        return MessageDialog.ShowMessage(MessageBoxButtons.OK, MessageBoxIcon.Information, text);
    }

    internal static DialogResult Show(params string[] text)
    {
        // Passes the same array on, so Show and ShowMessage behave alike.
        return ShowMessage(text);
    }

    /// <summary>
    /// All four information names reach MessageDialog.ShowInfo, so a change there affects every one
    /// of them.
    /// </summary>
    internal static void ShowInfo(params string[] text)
    {
        MessageDialog.ShowInfo(text);
    }

    internal static void ShowInformation(params string[] text)
    {
        MessageDialog.ShowInfo(text);
    }

    internal static void miShowInfo(params string[] text)
    {
        MessageDialog.ShowInfo(text);
    }

    internal static void __n5af0acca57065538ce20fc86(params string[] text)
    {
        MessageDialog.ShowInfo(text);
    }

    /// <summary>
    /// Both warning names share MessageDialog.ShowWarning.
    /// </summary>
    internal static void ShowWarning(params string[] text)
    {
        MessageDialog.ShowWarning(text);
    }

    internal static void Warning(params string[] text)
    {
        MessageDialog.ShowWarning(text);
    }

    /// <summary>
    /// All three error names share MessageDialog.ShowError.
    /// </summary>
    internal static void ShowError(params string[] text)
    {
        MessageDialog.ShowError(text);
    }

    internal static void mbShowErr(params string[] text)
    {
        MessageDialog.ShowError(text);
    }

    internal static void __nbd7333b06d436e7cae2560e0(params string[] text)
    {
        MessageDialog.ShowError(text);
    }

    /// <summary>
    /// All three confirmation names return MessageDialog.Confirm's bool as it is, with no mapping
    /// of their own.
    /// </summary>
    internal static bool Confirm(params string[] text)
    {
        return MessageDialog.Confirm(text);
    }

    internal static bool AskYesNo(params string[] text)
    {
        return MessageDialog.Confirm(text);
    }

    internal static bool __n216a6bbd2653609466e44d1a(params string[] text)
    {
        return MessageDialog.Confirm(text);
    }
}
