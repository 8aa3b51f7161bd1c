// Stand-in for Steamworks.NET's SteamManager: starts the in-memory Steam client on first use and runs its callbacks every frame.
using UnityEngine;
using Steamworks;

public class SteamManager : MonoBehaviour
{
    private static SteamManager _instance;
    private bool _initialized;

    private static SteamManager Instance
    {
        get
        {
            if (_instance == null)
                return new GameObject("SteamManager").AddComponent<SteamManager>();
            return _instance;
        }
    }

    public static bool Initialized
    {
        get { return Instance._initialized; }
    }

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
        // Unlike Steamworks.NET's SteamManager, no restart-through-Steam check or DLL test runs
        // before Init.
        _initialized = SteamAPI.Init();
    }

    void OnDestroy()
    {
        if (_instance != this)
            return;
        _instance = null;
        if (_initialized)
            SteamAPI.Shutdown();
    }

    void Update()
    {
        if (_initialized)
            SteamAPI.RunCallbacks();
    }
}
