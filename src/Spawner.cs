/*
 * Serves as the base for objects placed in a module prefab that create their content only when the
 * module loads. In play mode, Awake removes the placeholder sprite, finds the nearest ancestor
 * Module and registers with it. In the editor, Awake gives the spawner a new GUID each time it
 * runs, and that GUID keys this spawner's state in ModuleData. Load asks the module data whether
 * to spawn, then either instantiates the prefab under itself or deactivates its object, and
 * finally reports any map-icon content. Unload destroys the instance.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class Spawner : MonoBehaviour
{
    [Inspector.Inspect("ShouldShow")]
    public GameObject prefab;

    // Dont touch that !
    [HideInInspector]
    public string guid;

    public GameObject instance { get; protected set; }
    protected Module module;

    void Awake()
    {
        if (Application.isPlaying)
        {
            if (string.IsNullOrEmpty(this.guid))
            {
                Debug.LogError("GUID NOT SET: " + gameObject.name, gameObject);
            }

            // Disable unnecessary SpriteRenderer component to gain some perf
            SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            if (spriteRenderer != null)
            {
                DestroyImmediate(spriteRenderer);
            }

            this.module = this.FindModule();
            this.module.RegisterSpawner(this);
        }
        else
        {
            guid = Guid.NewGuid().ToString();
        }
    }

    public void Load()
    {
        if (this.module.moduleData.ShouldSpawn(this))
        {
            this.Spawn();
        }
        else
        {
            this.gameObject.SetActive(false);
        }

        this.CheckMapIcon();
    }

    public void Unload()
    {
        if (this.instance != null)
        {
            DestroyImmediate(this.instance);
        }
    }

    /// <summary>
    /// Checks the spawned content in a fixed order (magic ball, shop, Janice, IslandGamcha) and
    /// reports only the first one found as the module's main icon.
    /// </summary>
    private void CheckMapIcon()
    {
        IslandMagicBall magic = this.GetComponentInChildren<IslandMagicBall>();
        if(magic != null)
        {
            this.module.moduleData.SetMainSpawner(MapIconType.MAGIC_BALL);
            return;
        }

        IslandShop islandShop = this.GetComponentInChildren<IslandShop>();
        if(islandShop != null)
        {
            this.module.moduleData.SetMainSpawner(MapIconType.SHOP);
            return;
        }

        Janice janice = this.GetComponentInChildren<Janice>();
        if(janice != null)
        {
            this.module.moduleData.SetMainSpawner(MapIconType.JANICE);
            return;
        }

		IslandGamcha gamch = this.GetComponentInChildren<IslandGamcha>();
		if(gamch != null)
		{
			this.module.moduleData.SetMainSpawner(MapIconType.GAMCHA);
			return;
		}
    }

    protected virtual void Spawn()
    {
        this.instance = Instantiate(this.prefab);
        this.instance.transform.parent = this.transform;
        this.instance.transform.localPosition = Vector3.zero;
        this.instance.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Enabling and disabling only record the state in module data under this GUID; they do not
    /// touch the instance.
    /// </summary>
    public void EnableFromModule()
    {
        this.module.moduleData.EnableSpawner(true, this.guid);
    }

    public virtual void DisableFromModule()
    {
        this.module.moduleData.EnableSpawner(false, this.guid);
    }

    /// <summary>
    /// Walks upward starting from the parent, not from the spawner itself, and returns the closest
    /// Module, or null once the root is passed.
    /// </summary>
    private Module FindModule()
    {
        Module result = null;
        Transform parent = this.transform.parent;

        while (parent != null)
        {
            result = parent.GetComponent<Module>();
            if (result == null)
            {
                parent = parent.parent;
            }
            else
            {
                break;
            }
        }
        return result;
    }
}
