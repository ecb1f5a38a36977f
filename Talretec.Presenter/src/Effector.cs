// Talretec.Presenter.Effector is imported by PictureStyler (BorderEffect.cs, RotateEditUndoItem.cs,
// ViewHolder.cs), which takes no type from it; the effectors themselves live in PictureStyler.
namespace Talretec.Presenter.Effector
{
  /// <summary>
  /// Holds the namespace, which a using directive in another assembly needs to exist.
  /// </summary>
  internal static class EffectorNamespace
  {
  }
}
