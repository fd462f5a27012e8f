// Stands in for Infragistics.Win.UltraActivityIndicator.UltraActivityIndicator ("working" marquee of the
// Infragistics WinForms suite), written from the callers: a WinForms ProgressBar in marquee style while
// started.
using System.Windows.Forms;

namespace Infragistics.Win.UltraActivityIndicator
{
    public class UltraActivityIndicator : ProgressBar
    {
        public UltraActivityIndicator()
        {
            AnimationSpeed = 30;
            Style = ProgressBarStyle.Blocks;
        }

        /// <summary>Milliseconds between animation steps.</summary>
        public int AnimationSpeed { get; set; }

        public bool IsStarted { get { return Style == ProgressBarStyle.Marquee; } }

        public void Start()
        {
            MarqueeAnimationSpeed = AnimationSpeed;
            Style = ProgressBarStyle.Marquee;
        }

        /// <param name="reset">Whether the indicator returns to its empty start state.</param>
        public void Stop(bool reset)
        {
            Style = ProgressBarStyle.Blocks;
            if (reset) Value = Minimum;
        }
    }
}
