using System;

namespace SecurePackLibrary.Signing
{
  /// <summary>
  /// Vyjímka selhání zpracování hromadného podepisování nebo časového razítkování.
  /// </summary>
  public class MultipleSigningException : EncapsulatingException
  {
    /// <summary>
    /// Thrown for failures of the whole batch, such as missing CA certificates.
    /// </summary>
    public MultipleSigningException(string message) 
      : base(message) { }

    public MultipleSigningException(string message, Exception innerException)
      : base(message, innerException) { }
  }

  /// <summary>
  /// Vyjímka selhání podepsání nebo časového razítkování jednoho souboru.
  /// </summary>
  public class FileToSignAndTimestampException : MultipleSigningException
  {
    /// <summary>
    /// Per-file failure; SignAndTimestamp catches it and carries on with the next file.
    /// </summary>
    public FileToSignAndTimestampException(string message)
      : base(message) { }

    public FileToSignAndTimestampException(string message, Exception innerException)
      : base(message, innerException) { }
  }
}
