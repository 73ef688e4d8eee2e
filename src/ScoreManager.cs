/*
 * Keeps cash, citizen counts, gacha tokens and score in static fields, and each public property
 * setter raises its own static event with the stored value. Writes to Score also report gains to
 * the achievement manager, push the leaderboard score, and raise the best score, which is saved to
 * the active profile at once. On every profile load, cash and tokens are read back from one
 * CurrencySave entry and the best score from its own key. SaveCurrency writes the currency back.
 * Awake has to run before a profile loads, or those loads are missed.
 */
using System;

using UnityEngine;

public class ScoreManager : Manager<ScoreManager>
{
   /// <summary>
   /// Stored as a single profile value under the SAVE_SCORE key, so cash and tokens load and save
   /// together.
   /// </summary>
   [Serializable]
   public class CurrencySave
   {
      public int cash;
      public int gachaToken;
   }
   public static int respawnCost = 250;

   public static int alreadyVisistedIslandScore = 5;

   private const string SAVE_BEST_SCORE = "SAVE_BEST_SCORE";
   [NonSerialized]
   static int cash;
   [NonSerialized]
   static int citizen;
   [NonSerialized]
   static int currentCash;
   [NonSerialized]
   static int gachaToken;
   [NonSerialized]
   static int maxCitizen = -1;
   
   [SerializeField]
   string SAVE_SCORE = "SAVE_SCORE";
   [NonSerialized]
   static int score;
   static int bestScore;
   
   
   public static event IntEventHandler OnCashChanged;
   public static event IntEventHandler OnCitizenChanged;
   public static event IntEventHandler OnMaxCitizenChanged;
   public static event IntEventHandler OnCurrentCashChanged;
   public static event IntEventHandler OnGachaTokenChanged;
   public static event IntEventHandler OnScoreChanged;
   public static event GenericEventHandler OnCurrencyLoaded;

   public static int Cash
   {
      get { return cash; }
      set 
      {
         cash = value;
         
         if (OnCashChanged != null)
            OnCashChanged(null, cash);
      }
   }

   public static int Citizen
   {
      get { return citizen; }
      set 
      {
         citizen = value;
         if (OnCitizenChanged != null)
            OnCitizenChanged(null, citizen);
      }
   }

   public static int CurrentCash
   {
      get { return currentCash; }
      set 
      {
         currentCash = value;
         if (OnCurrentCashChanged != null)
            OnCurrentCashChanged(null, currentCash);
      }
   }

   public static int GachaToken
   {
      get { return gachaToken; }
      set 
      {
         // Clamped to 0..999, so 1200 stores 999 and -5 stores 0. Listeners receive the clamped
         // value.
         gachaToken = Mathf.Clamp(value, 0, 999);
         if (OnGachaTokenChanged != null)
            OnGachaTokenChanged(null, gachaToken);
      }
   }

   public static int MaxCitizen
   {
      get 
      {
         if (maxCitizen == -1)
            maxCitizen = LevelGenerator.Instance.GetCitizenCount();
         return maxCitizen;  
      }
      set 
      {
         maxCitizen = value;
         // Unlike the other events, this one passes the manager instance as sender.
         if (OnMaxCitizenChanged != null)
            OnMaxCitizenChanged(Instance, maxCitizen);
      }
   }

   public static int Score
   {
      get
      {
         return score;
      }
      set
      {
         // Only increases are logged, and only as the difference. For example, going from 40 to 55
         // logs 15.
         if(value > score)
         {
            Manager<AchievementManager>.Instance.LogScoreIncreased(value - score);
         }

         score = value;
         // Reported on every write, including decreases.
         Social.SocialManager.ReportLeaderboardScore(value);

         // The best score only rises here, and each rise is written to the active profile straight
         // away.
         if (score > bestScore)
            BestScore = score;

         if (OnScoreChanged != null)
            OnScoreChanged(null, score);
      }
   }

   public static int BestScore
   {
      get
      {
         return bestScore;
      }
      private set
      {
         bestScore = value;
         Preference.ActiveProfile.SetValue(SAVE_BEST_SCORE, bestScore);
      }
   }

   private void Awake()
   {
      // Both loaders run on every profile load, so switching profiles replaces all currency and
      // best-score values.
      Preference.OnProfileLoaded += LoadCurrency;
      Preference.OnProfileLoaded += LoadBestScore;
   }

    private void LoadBestScore() {
        bestScore = Preference.ActiveProfile.GetValue<int>(SAVE_BEST_SCORE);
    }

    public void LoadCurrency()
   {
         // With no saved entry, cash and tokens start at zero; OnCurrencyLoaded fires either way.
         if(Preference.ActiveProfile.HasKey(SAVE_SCORE)) {
            CurrencySave loadedValues = Preference.ActiveProfile.GetValue<CurrencySave>(SAVE_SCORE);
         
         Cash = loadedValues.cash;
         GachaToken = loadedValues.gachaToken;
      }
      else {
         Cash = 0;
         GachaToken = 0;
      }
      
      if (OnCurrencyLoaded != null)
         OnCurrencyLoaded();

   }

   public void SaveCurrency()
   {
      // Does nothing when no profile is active.
      if (Preference.ActiveProfile != null)
      {
         var saveValue = new CurrencySave();
         saveValue.cash = Cash;
         saveValue.gachaToken = GachaToken;
         Preference.ActiveProfile.SetValue(SAVE_SCORE, saveValue);
      }
   }
}
