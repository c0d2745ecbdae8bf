/*
 * Declares what a label page exposes (a page check, display options, its document and name), plus
 * a property-name contract.
 */
namespace LandaRix
{
    public interface ILabelPage
    {
        bool IsLabelPage();
        DisplayOption GraphicsOption { get; set; }
        object GetLabelDoc();
        string DocumentName { get; }
    }

    public interface IObjectProperty
    {
        string PropertyName { get; }
    };
}
