// Namespaces that using lines name (GroupLabelProperty, PreviewEditor) but that hold nothing the
// program needs; each is declared here so those lines compile.
namespace Preview { }
namespace CustomControls { }
namespace Rentelin.CommonLibrary { }
