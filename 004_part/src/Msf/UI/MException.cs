using System;

namespace Msf.UI
{
  /// <summary>
  /// Error raised by the point-cloud library and the programs; the message is the code's name.
  /// </summary>
  public class MException : Exception
  {
    public MException(int id)
      : this((EMessage) id)
    {
    }

    public MException(EMessage message)
      : base(message.ToString())
    {
    }
  }

  public enum EMessage
  {
    Unknown,
    InvalidFile,
    InvalidPointFormatId,
    FileHeaderTooSmall,
    InconsistentData,
    // The names 008's readers use for the same two messages.
    InvalidFileFormat = InvalidFile,
    InvalidData = InconsistentData,
  }
}
