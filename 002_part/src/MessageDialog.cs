/*
 * Wraps MessageBox with one shared caption and joins each text argument as its own line. Every
 * helper routes through ShowMessage, and the confirm helpers reduce its DialogResult to a bool.
 * ShowDiagnostic tags a message with its caller's file, line and member before showing it as a
 * warning.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Text;
using System.Globalization;

public static class MessageDialog
{
    static string caption;
        
    /// <summary>
    /// Sets the caption before any member runs, so Title never starts out null.
    /// </summary>
    static MessageDialog()
    {
        Title = "Biological Fluid Dynamics";
    }
    
    public static string Title
    {
        get { return caption; }
        set { caption = value; }
    }
    
    public static DialogResult ShowMessage(MessageBoxButtons buttons, MessageBoxIcon icon, params string[] text)
    {
        var sb = new StringBuilder();
        // AppendLine leaves a trailing newline after the last part, and an empty array gives an
        // empty message.
        foreach (var s in text)
        {
            sb.AppendLine(s);
        }
        return MessageBox.Show(sb.ToString(), MessageDialog.Title, buttons, icon);
    }

    public static void ShowInfo(params string[] text)
    {
        ShowMessage(MessageBoxButtons.OK, MessageBoxIcon.Information, text);
    }

    public static void ShowWarning(params string[] text)
    {
        ShowMessage(MessageBoxButtons.OK, MessageBoxIcon.Warning, text);
    }

    public static void ShowError(params string[] text)
    {
        ShowMessage(MessageBoxButtons.OK, MessageBoxIcon.Error, text);
    }

    public static bool Confirm(params string[] text)
    {
        return ShowMessage(MessageBoxButtons.YesNo, MessageBoxIcon.Information, text) == DialogResult.Yes;
    }

    public static bool ConfirmOkCancel(params string[] text)
    {
        return ShowMessage(MessageBoxButtons.OKCancel, MessageBoxIcon.Information, text) == DialogResult.OK;
    }

    public static DialogResult AskYesNoCancel(params string[] text)
    {
        return ShowMessage(MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information, text);
    }

    public static void ShowDiagnostic(string message = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string memberName = "")
    {
        ShowWarning(String.Format(CultureInfo.CurrentCulture, "DeveloperMessages$$_{0}:{1}_{2} - {3}", filePath, lineNumber, memberName, message));
    }
}
