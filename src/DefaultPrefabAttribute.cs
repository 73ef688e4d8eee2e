using System;

/// <summary>
/// Names the prefab, by its Resources path, that a field falls back to when nothing is assigned.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class DefaultPrefabAttribute : Attribute
{
    private string path;

    public DefaultPrefabAttribute(string path)
    {
        this.path = path;
    }

    public string Path { get { return path; } }
}
