/*
 * Manages one level. Awake publishes this component as the static Instance, which the shot hook
 * uses to read aimPos. Start looks up each kind of mini-game manager in the scene and starts
 * whichever ones are present. Combo and score are running totals that change only through
 * ChangeComboAndScore.
 */
using UnityEngine;

public class LevelManagerScript : MonoBehaviour
{
    public static LevelManagerScript Instance;

    public GameObject particles;

    public GameObject aim;
    public Transform aimPos;
    public GameObject gun;
    public GunScript gunScript;

    public int precisionLevelID;

    [HideInInspector] public int combo;
    [HideInInspector] public int score;

    [HideInInspector] public bool hasRewardVideo;
    public GameObject afterRewardVideo;

    void Awake()
    {
        // Awake runs before any Start in the scene, so Instance is set before other scripts read
        // it. A second manager would overwrite it.
        Instance = this;
    }

    void Start()
    {
        // Starts the mini-games this level's scene holds.
        BalloonSpawner balloonSpawner = FindObjectOfType<BalloonSpawner>();
        if (balloonSpawner != null)
            balloonSpawner.SpawnBalloons();

        DuckManager duckManager = FindObjectOfType<DuckManager>();
        if (duckManager != null)
            duckManager.GenerateDucks();

        MoleManager moleManager = FindObjectOfType<MoleManager>();
        if (moleManager != null)
            moleManager.GenerateMoles();

        ZombieSpawner zombieSpawner = FindObjectOfType<ZombieSpawner>();
        if (zombieSpawner != null)
            zombieSpawner.SpawnZombies();

        CloudManagerScript cloudManager = FindObjectOfType<CloudManagerScript>();
        if (cloudManager != null)
            cloudManager.GenerateCloud();
    }

    /// <summary>
    /// Adds the given amounts to the totals. Example: combo 2 and score 100 with a call of (1, 50)
    /// become 3 and 150.
    /// </summary>
    public void ChangeComboAndScore(int _combo, int _score)
    {
        combo += _combo;
        score += _score;
        Debug.Log("Combo: " + combo + " Score: " + score);
    }
}
