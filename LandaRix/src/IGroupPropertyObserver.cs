/*
 * Declares one callback telling observers that a group property changed, given only the sender.
 */
namespace LandaRix
{
    public interface IGroupPropertyObserver
    {
        void OnGroupPropertyChanged(object sender);
    }
}
