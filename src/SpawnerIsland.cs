/*
 * Island spawner that holds gravity and camera zoom settings and reacts to the character landing
 * or leaving. Landing raises OnLanding, starts any Tutorial on the spawner, applies the zoom and
 * makes this module current in LevelGenerator. It then scores the visit: a repeat visit earns the
 * fixed revisit score, while a first visit is recorded by GUID and earns the difficulty's island
 * score, unless it is the character's first time on the spawn island. Leaving sets the zoom back
 * to 0.
 */
using UnityEngine;

public class SpawnerIsland : Spawner
{
	public float gravityRadius = 0;
	public bool fullyAttractPlayer = false;
	public float attractionForce = 0;
	public float zoomOut = 0;
	public bool ignoreResetMovableIslandsAfterRewind;

	public UEventHandler<bool> OnLanding = new UEventHandler<bool>();

	void Start()
	{
	}

	public bool usePrefabGravitySettings = true;
	public bool hasGravityZone = true;

	public void SetLandOnThisIsland(bool state, bool rewindOnLanding = false)
	{
		if(state)
		{
			if(this.OnLanding != null)
			{
				this.OnLanding.Invoke(rewindOnLanding);
			}

			Tutorial tutorialComponent = this.GetComponent<Tutorial>();
			if(tutorialComponent != null)
			{
				tutorialComponent.TryActivate();
			}

			CameraManager.Instance.SetZoomOut(this.zoomOut);

			LevelGenerator.Instance.SetCurrentModule(this.module.moduleData);
			if(this.module.moduleData.HasVisisitedIsland(this.guid))
			{
				ScoreManager.Score += ScoreManager.alreadyVisistedIslandScore;
			}
			else
			{
				this.module.moduleData.VisitIsland(this.guid);
				if(!MainCharacter.Instance.IsFirstTimeOnSpawnIsland)
				{
					ScoreManager.Score += this.module.moduleData.difficulty.islandScore;
					Manager<AchievementManager>.Instance.LogIslandLanded();
				}
			}
		}
		else
		{			
			CameraManager.Instance.SetZoomOut(0);
		}
	}

	public bool AlreadyVisited()
	{
		return this.module.moduleData.HasVisisitedIsland(this.guid);
	}

	public ModuleData GetModuleData()
	{
		return this.module.moduleData;
	}
}
