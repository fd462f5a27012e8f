// Stands in for Infragistics.Win.TextOrientationInfo (text rotation of a header), written from the callers.
namespace Infragistics.Win
{
    public class TextOrientationInfo
    {
        public TextOrientationInfo(int degrees, TextFlowDirection flowDirection)
        {
            Degrees = degrees;
            FlowDirection = flowDirection;
        }

        public int Degrees { get; private set; }
        public TextFlowDirection FlowDirection { get; private set; }
    }
}
