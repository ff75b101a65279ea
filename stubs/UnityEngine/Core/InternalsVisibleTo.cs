// Stand-in for the Unity engine: the UI plug-in stand-ins (stubs/Plugins) see which objects are blank placeholders, so
// their widgets on a placeholder prefab show blank art (a sprite without atlas data, a texture widget without texture).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Plugins")]
