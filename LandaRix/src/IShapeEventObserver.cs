namespace LandaRix
{
    // this interface is used to notify those who wish to know all the
    // user-editing events which usually will update the shape
    // behavior or property values
    public interface IShapeEventObserver
    {
        // one call back method will be invoked by the shape edit event
        void OnShapeEvent(object sender, ShapeEventArgs e);
    }
}
