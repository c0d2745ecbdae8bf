namespace LandaRix
{
    // interface to be implemented by all classes wish to observe
    // events fired by the events dispatcher. This interface is different
    // from the ShapeObserver. ShapeObserver is implemented by classes
    // to graphically update the shapes status. This interface is
    // implemented most likely by the editor to keep track of ImagManager,
    // ObjectManager and other management subjects to be notified when
    // there are actions occured, such as new bitmap to be opened from
    // imageManager.
    public interface IDocObserver
    {
        /// <summary>
        /// Called whenever a document event is dispatched; the kind of event is carried in e.
        /// </summary>
        void OnDocChanged(object sender, DocEventArgs e);
    }
}
