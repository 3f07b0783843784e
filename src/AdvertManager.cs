/// <summary>
/// The game's ads, through the IronSource adapter.
/// </summary>
public class AdvertManager
{
    private static AdvertManager instance;

    private IADAdapter adapter;

    /// <summary>
    /// The first use creates the adapter and inits it.
    /// </summary>
    public static AdvertManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AdvertManager();
                instance.adapter = new AdAdapterIronSource();
                instance.adapter.Init();
            }
            return instance;
        }
    }

    /// <summary>
    /// Asks the adapter to cache a video and passes on whether one is available.
    /// </summary>
    public void LoadRewardVideo(System.Action<bool> result)
    {
        adapter.CacheVideoAd();
        result(adapter.IsVideoAdAvailable());
    }
}
