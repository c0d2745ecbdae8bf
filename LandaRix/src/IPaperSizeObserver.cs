/*
 * Declares one callback telling observers that the paper size changed, given only the sender.
 */
namespace LandaRix
{
    public interface IPaperSizeObserver
    {
        void OnPaperSizeChanged (object sender);
    }
}
