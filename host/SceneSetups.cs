/// <summary>Per-scene setup of the host: one method a scene, named after it, in a file of its own
/// (host/Setup_SCENE.cs), taking the scene's GetHierarchyObject.</summary>
public static partial class SceneSetups {
}
