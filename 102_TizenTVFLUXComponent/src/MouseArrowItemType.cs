namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Which of a mouse arrow's two items: the one to the previous or to the next item.
    /// </summary>
    public enum MouseArrowItemType
    {
        PREVIOUS,
        NEXT,
        ItemPrev = PREVIOUS,
        ItemNext = NEXT,
    }
}
