using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds the managers: creates them from the prefabs under Resources/Universe/, keeps them across
/// scenes, and hosts coroutines that must outlive the object that starts them.
/// </summary>
public class Universe : MonoBehaviour
{
    private const string MANAGERS_PATH = "Universe";

    private static Universe instance;

    /// <summary>
    /// The live universe; null until one is alive.
    /// </summary>
    public static Universe Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<Universe>();
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        foreach (GameObject prefab in Resources.LoadAll<GameObject>(MANAGERS_PATH))
            CreateManager(prefab);
    }

    /// <summary>
    /// Loads the manager of the given type from its prefab when it is needed before the universe
    /// has created it. Without a universe, one is created, and it creates every manager.
    /// </summary>
    public static void EditorLoad(Type managerType)
    {
        if (Instance == null)
        {
            new GameObject("Universe").AddComponent<Universe>();
            return;
        }
        GameObject prefab = Resources.Load(MANAGERS_PATH + "/" + managerType.Name) as GameObject;
        if (prefab != null)
            Instance.CreateManager(prefab);
    }

    /// <summary>
    /// A manager is a copy of its prefab kept under the universe; a field left empty that names a
    /// default prefab gets that prefab first.
    /// </summary>
    private void CreateManager(GameObject prefab)
    {
        foreach (MonoBehaviour behaviour in prefab.GetComponents<MonoBehaviour>())
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    DefaultPrefabAttribute defaultPrefab = (DefaultPrefabAttribute)Attribute.GetCustomAttribute(field, typeof(DefaultPrefabAttribute));
                    if (defaultPrefab == null || (field.GetValue(behaviour) as UnityEngine.Object) != null)
                        continue;
                    GameObject asset = Resources.Load(defaultPrefab.Path) as GameObject;
                    field.SetValue(behaviour, typeof(Component).IsAssignableFrom(field.FieldType) ? (object)asset.GetComponent(field.FieldType) : asset);
                }
            }
        }
        Instantiate(prefab, transform);
    }
}
