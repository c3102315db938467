// Replacement for the DOTween (DG.Tweening) and NADS libraries: the scripts only import them, so their
// namespaces stand here empty, compiled with the game scripts.
namespace DG.Tweening { }
namespace NADS { }
