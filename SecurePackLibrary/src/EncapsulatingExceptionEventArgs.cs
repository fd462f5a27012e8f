/*
 * Carries an EncapsulatingException to event handlers, fixed when constructed.
 */
using System;

namespace SecurePackLibrary
{
  /// <summary>
  /// Třída definující  událost vyhazující vyjímku (EncapsulatingException).
  /// </summary>
  public class EncapsulatingExceptionEventArgs : EventArgs
  {
    /// <summary>
    /// Protected, so only subclasses can change it after construction, as Ex has no setter.
    /// </summary>
    protected EncapsulatingException ex;

    public EncapsulatingExceptionEventArgs(EncapsulatingException ex)
    {
      this.ex = ex;
    }

    public EncapsulatingException Ex
    {
      get
      {
        return this.ex;
      }
    }
  }
}
