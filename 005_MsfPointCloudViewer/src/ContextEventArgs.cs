/*
 * Carries the CloseAction and the optional value given to AppHub.Raise to ContextChanged handlers.
 * Both values are fixed in the constructor and are read-only afterwards.
 */
using System;

/// <summary>
/// Event data of the "AppHub" notification.
/// </summary>
internal class ContextEventArgs : EventArgs
{
    private readonly CloseAction m_occurrence;
    private readonly object m_commandValue;
    internal ContextEventArgs(CloseAction occurrence, object commandValue)
    {
        m_occurrence = occurrence;
        m_commandValue = commandValue;
    }

    internal CloseAction Occurrence
    {
        get { return m_occurrence; }
    }

    internal object CommandValue
    {
        get { return m_commandValue; }
    }
}
