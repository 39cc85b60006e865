namespace Tizen.TV.NUI
{
    /// <summary>
    /// Where a control stands for the voice service: the control that holds it and its index on
    /// each axis there (-1 when unset).
    /// </summary>
    public class VoiceIndex
    {
        public Control TargetControl;
        public int IndexOfXAxis = -1;
        public int IndexOfYAxis = -1;
        public int IndexOfZAxis = -1;
    }
}
