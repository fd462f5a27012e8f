using System;

namespace SecurePackLibrary.Signing
{
  /// <summary>
  /// Adds nothing to its base; it exists so progress handlers of the signing batch get their own
  /// type.
  /// </summary>
  public class MultipleSigningProgressEventArgs : MultipleActionProgressEventArgs
  {
    /// <summary>
    /// Definuje informace o průběhu operace podepisování a razítkováníke konkrétnímu souboru při hromadném podepisování a razítkování. Informace předává do 
    /// hlavního rozhraní pro další procesing.
    /// </summary>
    /// <param name="filePath">Cesta k aktuálně zpracovávanému souboru.</param>
    /// <param name="fileCount">Celkový počet zpracovávaných souboru.</param>
    /// <param name="fileIndex">Index aktuálně zpracovávaného souboru.</param>
    public MultipleSigningProgressEventArgs(string filePath, int fileCount, int fileIndex)
      : base(filePath, fileCount, fileIndex) 
    { 
    }
  }
}
