/*
 * Builds and polls the runtime achievement list, and forwards achievement and score events. Awake
 * subscribes to asset bundle database updates and profile loads, then Start authenticates. When
 * useExternalSocial is on, a successful login loads the platform's progress entries, then its
 * descriptions, and then runs LoadAchievements. When it is off, a profile load starts
 * LoadAchievements instead. LoadAchievements waits for the bundle database, merges local and
 * bundled achievement assets, instantiates and loads each one, and starts a single polling loop
 * that updates incomplete achievements every five seconds. All achievement state is held in static
 * arrays, which the static lookups by type or id read.
 */
using Bundles;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Social
{
	[Inspector.AdvancedInspector]
	public class SocialManager : Manager<SocialManager>
	{
		public delegate void AchievementEventHandler(AchievementBase achievement);
		public delegate void ScoreEventHandler(IScore[] scores);

		/// <summary>
		/// Raised only through the internal AchievementShown, AchievementUpdated and
		/// AchievementCompleted methods at the end of the class.
		/// </summary>
		public static event AchievementEventHandler OnAchievementShown;
		public static event AchievementEventHandler OnAchievementUpdated;
		public static event AchievementEventHandler OnAchievementCompleted;
		/// <summary>
		/// Raised by ScoreLoaded with the scores sorted by ascending rank.
		/// </summary>
		public static event ScoreEventHandler OnScoresLoaded;

		/// <summary>
		/// Seconds between polling passes; updateDelay is built from it once and reused every
		/// cycle.
		/// </summary>
		private const float UPDATE_DELAY = 5f;
		private const string LEADERBOARD_SCORE_ID = "Gumballleaderboard";

		[Inspector.Inspect]
		public ILocalUser User { get { return user; } }
		/// <summary>
		/// Static so Initialized and the UI methods can read it; it stays null until Authenticate
		/// runs with useLogging on.
		/// </summary>
		private static ILocalUser user;

		[Inspector.Inspect]
		[SerializeField]
		private bool useLogging = true;
		[Inspector.Inspect]
		[SerializeField]
		private bool useExternalSocial = false;
		[Inspector.Inspect]
		[SerializeField]
		private bool showDefaultBanner = true;

		//Achievements
		private static AssetBundle bundle = null;
		/// <summary>
		/// These three start as empty arrays, so lookups and the polling loop work before any load;
		/// each load replaces them whole.
		/// </summary>
		private static AchievementBase[] achievements = new AchievementBase[0];
		private static IAchievement[] iAchievements = new IAchievement[0];
		private static IAchievementDescription[] iDescriptions = new IAchievementDescription[0];
		private WaitForSeconds updateDelay = new WaitForSeconds(UPDATE_DELAY);
		/// <summary>
		/// The one polling loop: it reads the current achievements each cycle, so a later load
		/// does not start another.
		/// </summary>
		private Coroutine updateLoop;

		public static AchievementBase[] Achievements { get { return achievements; } }

		//Leaderboards
		private static ILeaderboard leaderboard;
		private static System.Comparison<IScore> ld;

		/// <summary>
		/// Whether the local user has successfully authenticated or not (always false if not logged in)
		/// </summary>
		public static bool Initialized { get { return user != null && user.authenticated; } }

		private void Awake()
		{
			// Registered in Awake, which runs before Start calls Authenticate.
			AssetBundleDatabase.OnUpdated += RetrieveAchievementBundle;
			Preference.OnProfileLoaded += ProfileLoaded;
		}

		private void Start()
		{
			Authenticate();
		}

		IEnumerator UpdateAchievements()
		{
			while(true)
			{
				// The array is read again each pass, so a replacement made by a later
				// LoadAchievements is picked up on the next cycle.
				for(int i=0; i<achievements.Length; i++)
				{
					AchievementBase achievement = achievements[i];
					if(!achievement.Completed)
					{
						achievement.Update();
					}
				}
				yield return updateDelay;
			}
		}

		private void RetrieveAchievementBundle()
		{
			List<AssetBundleDescriptor> descriptors = AssetBundleDatabase.GetDescriptorsByType(AssetBundleType.Achievement);
			// A bundle is taken only when exactly one achievement descriptor exists; with zero or
			// several, bundle keeps its previous value.
			if(descriptors != null && descriptors.Count == 1)
				bundle = AssetBundleDatabase.GetBundleByDescriptor(descriptors[0]);
		}

		private void Authenticate()
		{
			// A fixed profile key is loaded first; with logging on, UserAuthenticated loads again
			// under the user's id.
			Preference.Load("0000");
			if(useLogging)
			{
				user = UnityEngine.Social.localUser;
				user.Authenticate(UserAuthenticated);
			}
			else if(Application.internetReachability != NetworkReachability.NotReachable && useExternalSocial)
			{
				UnityEngine.Social.LoadAchievements(AchievementsLoaded);
			}
		}

		private void UserAuthenticated(bool result)
		{
			if(!result)
				Debug.Log("Authentication failed");
			// The user's profile is loaded even when authentication failed, but platform
			// achievements are requested only on success.
			Preference.Load(user.id);
			if(result && useExternalSocial)
				UnityEngine.Social.LoadAchievements(AchievementsLoaded);
		}

		private void ProfileLoaded()
		{
			// With external social on, DescriptionsLoaded starts the load instead, so it runs
			// after the platform data has arrived.
			if(!useExternalSocial)
				StartCoroutine(LoadAchievements());
		}

		private void AchievementsLoaded(IAchievement[] loadedAchievements)
		{
			iAchievements = loadedAchievements;
			// Descriptions are requested only after progress arrives, so iAchievements is already
			// set when DescriptionsLoaded starts the merge.
			UnityEngine.Social.LoadAchievementDescriptions(DescriptionsLoaded);
		}

		private void DescriptionsLoaded(IAchievementDescription[] loadedDescriptions)
		{
			iDescriptions = loadedDescriptions;
			StartCoroutine(LoadAchievements());
		}

		IEnumerator LoadAchievements()
		{
			while(!AssetBundleDatabase.Loaded)
			{
				yield return null;
			}
			// When the platform returns fewer progress entries than descriptions, an empty entry
			// is made per description without one, so every description has a matching id.
			if(iAchievements.Length < iDescriptions.Length)
			{
				IAchievement[] loaded = iAchievements;
				// Example: descriptions A, B, C with only B returned gives a new A, the returned
				// B, and a new C, in description order.
				iAchievements = new IAchievement[iDescriptions.Length];
				for(int i=0; i<iDescriptions.Length; i++)
				{
					IAchievementDescription description = iDescriptions[i];
					IAchievement achievement = System.Array.Find(loaded, a => a.id == description.id);
					if(achievement == null)
					{
						achievement = UnityEngine.Social.Active.CreateAchievement();
						achievement.id = description.id;
					}
					iAchievements[i] = achievement;
				}
			}
			// Bundle assets replace local assets with the same description id in place, and new
			// ids are appended. Example: local X, Y and bundle Y', Z give X, Y', Z.
			List<AchievementBase> achievementList = new List<AchievementBase>(Resources.LoadAll<AchievementBase>("Achievements/"));
			if(bundle != null)
			{
				foreach(AchievementBase achievement in bundle.LoadAllAssets<AchievementBase>())
				{
					// The bundle is handed to both icons and the notification so they can load
					// their assets from it.
					achievement.achievedIcon.bundle = bundle;
					achievement.unachievedIcon.bundle = bundle;
					achievement.notification.bundle = bundle;
					bool replaced = false;
					for(int j=0; j<achievementList.Count; j++)
					{
						if(achievementList[j].Description.id == achievement.Description.id)
						{
							achievementList[j] = achievement;
							replaced = true;
							break;
						}
					}
					if(!replaced)
						achievementList.Add(achievement);
				}
			}
			achievements = new AchievementBase[achievementList.Count];
			for(int i=0; i<achievementList.Count; i++)
			{
				// Each entry is a copy, so Load and later Update calls change the copy and not the
				// loaded asset.
				achievements[i] = Object.Instantiate(achievementList[i]);
				achievements[i].Load();
			}
			if(updateLoop == null)
				updateLoop = StartCoroutine(UpdateAchievements());
		}

		/// <summary>
		/// Gets the achievement of desired type.
		/// </summary>
		/// <returns>The requested achievement. Null if not found.</returns>
		public static T GetAchievement<T>() where T : AchievementBase
		{
			foreach(AchievementBase achievement in achievements)
			{
				// Only an exact type match counts, so instances of subclasses of T are not
				// returned.
				if(achievement.GetType() == typeof(T))
					return (T)achievement;
			}
			return null;
		}

		/// <summary>
		/// Gets the achievements of desired type.
		/// </summary>
		/// <returns>The requested achievements.</returns>
		public static T[] GetAchievements<T>() where T : AchievementBase
		{
			List<T> requested = new List<T>();
			foreach(AchievementBase achievement in achievements)
			{
				if(achievement.GetType() == typeof(T))
					requested.Add((T)achievement);
			}
			return requested.ToArray();
		}

		/// <summary>
		/// Gets the achievement.
		/// </summary>
		/// <returns>The achievement.</returns>
		/// <param name="id">Achievement.</param>
		public static AchievementBase GetAchievement(string id)
		{
			foreach(AchievementBase achievement in achievements)
			{
				if(achievement.Description.id == id)
					return achievement;
			}
			return null;
		}

		/// <summary>
		/// Gets the Unity achievement.
		/// </summary>
		/// <returns>The achievement.</returns>
		/// <param name="offline">Offline.</param>
		public static IAchievement GetIAchievement(AchievementDescription offline)
		{
			foreach(IAchievement achievement in iAchievements)
			{
				if(achievement.id == offline.id)
					return achievement;
			}
			// When no entry is found, a fresh Achievement with the same id is returned; it is not
			// added to iAchievements.
			return new Achievement(offline.id);
		}

		/// <summary>
		/// Gets the I description.
		/// </summary>
		/// <returns>The I description.</returns>
		/// <param name="offline">Offline.</param>
		public static IAchievementDescription GetIDescription(AchievementDescription offline)
		{
			foreach(IAchievementDescription description in iDescriptions)
			{
				if(description.id == offline.id)
					return description;
			}
			// Falls back to the offline description itself when the platform has no entry with
			// that id.
			return offline;
		}

		public static void ShowAchievementUI()
		{
			if(user != null && user.authenticated)
				UnityEngine.Social.ShowAchievementsUI();
		}

		/// <summary>
		/// Displays the leaderboard.
		/// </summary>
		public static void ShowLeaderboardUI()
		{
			if(user != null && user.authenticated)
				UnityEngine.Social.ShowLeaderboardUI();
		}

		public static void ReportLeaderboardScore(long score)
		{
		}

		private static void ScoreReported(bool success)
		{
		}

		public static void LoadLeaderboardScores()
		{
		}

		private static void ScoreLoaded(IScore[] scores)
		{
			Debug.Log(scores.Length + "scores loaded");
			List<IScore> sorted = new List<IScore>(scores);
			// Sorted ascending by rank, so rank 1 comes first.
			sorted.Sort((x, y) => x.rank.CompareTo(y.rank));
			if(OnScoresLoaded != null)
			{
				Debug.Log("On scores loaded event called");
				OnScoresLoaded(sorted.ToArray());
			}
		}

		private static string[] GetFriendIDs()
		{
			List<string> ids = new List<string>();
			// Reads the platform's local user directly rather than the cached user field.
			for(int i = 0; i < UnityEngine.Social.localUser.friends.Length; i++)
			{
				ids.Add(UnityEngine.Social.localUser.friends[i].id);
			}
			return ids.ToArray();
		}

		/// <summary>
		/// The null checks here and in the two methods below let these be called safely when no
		/// handler is subscribed.
		/// </summary>
		internal static void AchievementShown(AchievementBase achievement)
		{
			if(OnAchievementShown != null)
				OnAchievementShown(achievement);
		}

		internal static void AchievementUpdated(AchievementBase achievement)
		{
			if(OnAchievementUpdated != null)
				OnAchievementUpdated(achievement);
		}

		internal static void AchievementCompleted(AchievementBase achievement)
		{
			if(OnAchievementCompleted != null)
				OnAchievementCompleted(achievement);
		}
	}
}
