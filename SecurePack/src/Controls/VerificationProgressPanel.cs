namespace SecurePack.Controls
{
    /// <summary>
    /// Průběh ověřování (stejný panel jako při podepisování).
    /// </summary>
    public class VerificationProgressPanel : SignProgressPanel
    {
    }
}
