// Stand-in for the Unity engine: UnityEngine.UI is imported by four scripts and nothing of it
// is used; a namespace exists for an importer only where a type stands in it.
namespace UnityEngine.UI { class NamespaceMarker { } }
