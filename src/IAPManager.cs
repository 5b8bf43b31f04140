using UnityEngine;
using Billing;

/// <summary>
/// Singleton kept across scenes like GM. Holds the edition: free until the store says the pro
/// product is owned.
/// </summary>
public class IAPManager : MonoBehaviour
{
    // The store's id of the product that makes the game pro.
    public const string ProProductId = "pro_version";

    public static IAPManager Instance;

    AppType appType = AppType.free;

    public AppType GetAppType
    {
        get { return appType; }
    }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Asks the store whether the pro product is owned: paid if so, otherwise free.
    /// </summary>
    public void SetGameType()
    {
        if (Store.IsOwned(ProProductId))
        {
            appType = AppType.paid;
        }
        else
        {
            appType = AppType.free;
        }
    }
}
