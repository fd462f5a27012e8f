namespace SecurePack.Controls
{
    /// <summary>
    /// Vztah certifikátu v úložišti k nastavení podpisu (SignerCertConfig).
    /// </summary>
    public enum CertSelectionType
    {
        /// <summary>Certifikát dosud nepoužitý.</summary>
        None,
        /// <summary>Aktuálně vybraný podpisový certifikát (CurrentCertThumbprint).</summary>
        Current,
        /// <summary>Dříve použitý certifikát (UsedCertThumbprints).</summary>
        Used
    }
}
