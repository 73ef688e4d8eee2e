/// <summary>
/// Keeps the save profiles, one per player id, as files under Application.persistentDataPath.
/// Values are stored by key in the active profile.
/// </summary>
public static class Preference
{
    /// <summary>
    /// One save profile: values stored by key.
    /// </summary>
    public class Profile
    {
        public bool HasKey(string key)
        {
            throw new System.NotImplementedException();
        }

        public T GetValue<T>(string key)
        {
            throw new System.NotImplementedException();
        }

        public void SetValue<T>(string key, T value)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Raised once a profile has been loaded and made active.
    /// </summary>
    public static event GenericEventHandler OnProfileLoaded;

    /// <summary>
    /// The loaded profile; null until a profile is loaded.
    /// </summary>
    public static Profile ActiveProfile { get; private set; }

    /// <summary>
    /// Loads the profile of the given id and makes it the active one.
    /// </summary>
    public static void Load(string profileId)
    {
        throw new System.NotImplementedException();
    }
}
