/*
 * Spawns a citizen chosen once per spawner GUID and kept in module data, so reloading a module
 * brings back the same citizen. Collecting it marks the module's citizen as collected and tells
 * CitizenManager.
 */
using System;
using UnityEngine;

public class SpawnerCitizen : Spawner
{
    private const string CITIZEN_RESOURCES_PATH = "Citizens/Prefabs";

    /// <summary>
    /// Citizen id as an int. A value of 0 makes Spawn stop without creating anything.
    /// </summary>
    private int citizen = 0;
    [SerializeField]
    private ECitizen forcedCitizen = 0;

    protected override void Spawn()
    {
        // A random citizen is drawn only the first time this GUID is seen; later loads reuse the
        // stored id.
        if(!this.module.moduleData.ContainsRandomSpawnerChoice(this.guid))
        {
            this.module.moduleData.AddRandomSpawnerChoice(this.guid, (int)Manager<CitizenManager>.Instance.GetAndSpawnRandomCitizen());
        }
        
        // just for test
        if(this.forcedCitizen == ECitizen.NONE)
        {
            this.citizen = this.module.moduleData.RandomSpawnerChoice(this.guid);
        }
        else
        {
            this.citizen = (int)this.forcedCitizen;
        }

        if(this.citizen == 0)
        {
            return;
        }

        this.module.moduleData.IsCitizenCollected = false;
        this.module.moduleData.SetMainSpawner(MapIconType.CITIZEN);

        CitizenDefinition citizenDefinition = Manager<CitizenManager>.Instance.GetCitizen((ECitizen)Enum.ToObject(typeof(ECitizen), this.citizen));

        //Spawn the citizen depending on the definition
        this.instance = Instantiate(citizenDefinition.prefab);
        this.instance.transform.parent = this.transform;
        this.instance.transform.localPosition = Vector3.zero;
        this.instance.transform.localRotation = Quaternion.identity;
    }

    public override void DisableFromModule()
    {
        this.module.moduleData.IsCitizenCollected = true;
        Manager<CitizenManager>.Instance.CollectCitizen((ECitizen)Enum.ToObject(typeof(ECitizen), this.citizen));
        base.DisableFromModule();
    }

    public int GetCitizenID()
    {
        return this.citizen;
    }
}
