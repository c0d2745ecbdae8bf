// Namespaces that using lines name (AppLabelForm, GroupLabelProperty, PreviewEditor) but that
// hold nothing the program needs; each is declared here so those lines compile.
namespace LandaRix.ui { }
namespace Preview { }
namespace CustomControls { }
namespace Rentelin.CommonLibrary { }
