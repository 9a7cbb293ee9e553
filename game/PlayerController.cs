using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SolreVio;
using SolreVio.SoundControl;

public enum HorizontalPath
{
    left,
    center,
    right
}

/// <summary>
/// Values are used as indexes, down = 0 to up = 2, for example by the height skin materials.
/// </summary>
public enum VerticalPath
{
    down,
    neutral,
    up
}

[System.Serializable]
public class PlayerPath
{
    public float modelOffset;
}

public class PlayerState
{
    public HorizontalPath activeHorizontalPath = HorizontalPath.center;
    public HorizontalPath previousHorizontalPath = HorizontalPath.center;

    public Vector3 modelPosition;

    public float runningSpeed;
    public float runningSpeedMultiplier = 1;
    public float activeRunningSpeed => runningSpeed * runningSpeedMultiplier;
    public Quaternion modelTargetRotation;
    public Quaternion modelCurrentRotation;

    public float distance;
    public int coins;

    public VerticalPath activeVerticalPath;
    public bool highscoreAchieved;
}

/// <summary>
/// The runner: reads swipes, moves the model between lanes and heights, counts distance and ends
/// the run on a hit.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController INSTANCE;
    public static event System.Action onPlayerHit;

    public PlayerState playerState = new PlayerState();

    [Header("Paths")]
    public PlayerPath leftPath;
    public PlayerPath centerPath;
    public PlayerPath rightPath;
    public PlayerPath downPath;
    public PlayerPath neutralPath;
    public PlayerPath upPath;

    [Header("Running")]
    public float runningSpeed = 15;
    // The multiplier is 1 + distance * this, capped at maxRunningSpeedMultiplier.
    public float speedIncreasePerDistance = 0.0005f;
    public float maxRunningSpeedMultiplier = 2;

    [Header("Movement")]
    public Transform model;
    public float laneChangeTime = 0.15f;
    public float heightChangeTime = 0.15f;
    public float jumpTime = 0.8f;
    public float diveTime = 0.8f;
    // A dive started in the air is over sooner.
    public float diveAfterJumpTime = 0.5f;
    // A swipe counts once the pointer moved this part of the screen width.
    public float swipeThreshold = 0.05f;

    [Header("Effects")]
    public GameObject waterParticlesPrefab;
    public bool waterExists;
    public Sound swimSplooshSound;
    public Sound leftFootSound;
    public Sound rightFootSound;
    public float gameOverDelay = 1.5f;

    bool running;
    bool isHit;
    float verticalTimer;
    bool swiping;
    Vector3 touchStart;

    void Awake()
    {
        INSTANCE = this;
        playerState.runningSpeed = runningSpeed;
        playerState.modelPosition = new Vector3(centerPath.modelOffset, neutralPath.modelOffset, model.localPosition.z);
        playerState.activeVerticalPath = VerticalPath.neutral;
        model.localPosition = playerState.modelPosition;

        LevelLoaderController.onLoadedLevel += StartRunning;
    }

    void Start()
    {
        // Checked here, after LevelLoaderController.Awake has cleared the flag of a previous run.
        if (LevelLoaderController.loadedLevel)
            StartRunning();
    }

    void OnDestroy()
    {
        LevelLoaderController.onLoadedLevel -= StartRunning;
    }

    void StartRunning()
    {
        if (!isHit)
            running = true;
    }

    void Update()
    {
        // No swipes while paused.
        if (running && Time.timeScale > 0)
            UpdateInput();

        if (verticalTimer > 0)
        {
            verticalTimer -= Time.deltaTime;
            if (verticalTimer <= 0)
                playerState.activeVerticalPath = VerticalPath.neutral;
        }

        UpdateModel();
    }

    /// <summary>
    /// Distance is added after every Update, so all scripts see the same forward distance in a frame.
    /// </summary>
    void LateUpdate()
    {
        playerState.distance += GetTraveldForwardDistance();
        playerState.runningSpeedMultiplier = Mathf.Min(1 + playerState.distance * speedIncreasePerDistance, maxRunningSpeedMultiplier);
    }

    void UpdateInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            swiping = true;
            touchStart = Input.mousePosition;
        }

        if (!swiping)
            return;

        Vector3 _delta = Input.mousePosition - touchStart;

        // One swipe per touch, in the direction of the larger axis.
        if (Mathf.Max(Mathf.Abs(_delta.x), Mathf.Abs(_delta.y)) / Screen.width > swipeThreshold)
        {
            swiping = false;

            if (Mathf.Abs(_delta.x) > Mathf.Abs(_delta.y))
                OnSwipe(_delta.x < 0 ? InputType.swipeLeft : InputType.swipeRight);
            else
                OnSwipe(_delta.y > 0 ? InputType.swipeUp : InputType.swipeDown);
        }

        if (Input.GetMouseButtonUp(0))
            swiping = false;
    }

    void OnSwipe(InputType input)
    {
        TutorialController.instance.OnPlayerInput(input);

        if (input == InputType.swipeLeft && playerState.activeHorizontalPath != HorizontalPath.left)
            SetHorizontalPath(playerState.activeHorizontalPath - 1);
        else if (input == InputType.swipeRight && playerState.activeHorizontalPath != HorizontalPath.right)
            SetHorizontalPath(playerState.activeHorizontalPath + 1);
        else if (input == InputType.swipeUp && playerState.activeVerticalPath != VerticalPath.up)
            SetVerticalPath(VerticalPath.up, jumpTime);
        else if (input == InputType.swipeDown && playerState.activeVerticalPath != VerticalPath.down)
            SetVerticalPath(VerticalPath.down, playerState.activeVerticalPath == VerticalPath.up ? diveAfterJumpTime : diveTime);
    }

    void SetHorizontalPath(HorizontalPath path)
    {
        playerState.previousHorizontalPath = playerState.activeHorizontalPath;
        playerState.activeHorizontalPath = path;
    }

    void SetVerticalPath(VerticalPath path, float time)
    {
        playerState.activeVerticalPath = path;
        verticalTimer = time;
    }

    /// <summary>
    /// The model moves at a speed that crosses one lane in laneChangeTime and one height step in
    /// heightChangeTime.
    /// </summary>
    void UpdateModel()
    {
        float _laneSpeed = Mathf.Abs(rightPath.modelOffset - centerPath.modelOffset) / laneChangeTime;
        float _heightSpeed = Mathf.Abs(upPath.modelOffset - neutralPath.modelOffset) / heightChangeTime;

        Vector3 _pos = playerState.modelPosition;
        _pos.x = Mathf.MoveTowards(_pos.x, GetHorizontalPathOffset(playerState.activeHorizontalPath), _laneSpeed * Time.deltaTime);
        _pos.y = Mathf.MoveTowards(_pos.y, GetVerticalPathOffset(playerState.activeVerticalPath), _heightSpeed * Time.deltaTime);
        playerState.modelPosition = _pos;
        model.localPosition = _pos;
    }

    public static float GetTraveldForwardDistance()
    {
        return INSTANCE.running ? INSTANCE.playerState.activeRunningSpeed * Time.deltaTime : 0;
    }

    public static VerticalPath GetActiveVerticalPath()
    {
        return INSTANCE.playerState.activeVerticalPath;
    }

    /// <summary>
    /// The lane the model is nearest to now, which lags behind the target lane while changing.
    /// </summary>
    public static HorizontalPath GetActiveHorizontalPath()
    {
        float _x = INSTANCE.playerState.modelPosition.x;
        HorizontalPath _nearest = HorizontalPath.left;

        for (HorizontalPath h = HorizontalPath.center; h <= HorizontalPath.right; h++)
        {
            if (Mathf.Abs(GetHorizontalPathOffset(h) - _x) < Mathf.Abs(GetHorizontalPathOffset(_nearest) - _x))
                _nearest = h;
        }

        return _nearest;
    }

    public static float GetHorizontalPathOffset(HorizontalPath path)
    {
        if (path == HorizontalPath.left)
            return INSTANCE.leftPath.modelOffset;

        if (path == HorizontalPath.center)
            return INSTANCE.centerPath.modelOffset;

        return INSTANCE.rightPath.modelOffset;
    }

    public static float GetVerticalPathOffset(VerticalPath path)
    {
        if (path == VerticalPath.down)
            return INSTANCE.downPath.modelOffset;

        if (path == VerticalPath.neutral)
            return INSTANCE.neutralPath.modelOffset;

        return INSTANCE.upPath.modelOffset;
    }

    /// <summary>
    /// A side bump sends the player back to the lane it came from.
    /// </summary>
    public void BouncePath()
    {
        playerState.activeHorizontalPath = playerState.previousHorizontalPath;
    }

    /// <summary>
    /// Ends the run once: stops, banks the coins, keeps a beaten record and opens GameOver.
    /// </summary>
    public void OnHit()
    {
        if (isHit)
            return;

        isHit = true;
        running = false;
        onPlayerHit?.Invoke();

        SaveDataController.coins += playerState.coins;

        // The record is kept as the whole number the HUD shows.
        int _distance = Mathf.RoundToInt(playerState.distance);
        if (_distance > SaveDataController.levelHighscores[LevelManager.currentLevelIndex])
        {
            SaveDataController.levelHighscores[LevelManager.currentLevelIndex] = _distance;
            playerState.highscoreAchieved = true;
        }

        SaveDataController.Save();
        StartCoroutine(LoadGameOver());
    }

    IEnumerator LoadGameOver()
    {
        yield return new WaitForSecondsRealtime(gameOverDelay);
        SceneManager.LoadScene("GameOver", LoadSceneMode.Additive);
    }

    /// <summary>
    /// Splash of the first dive into the water, at the model.
    /// </summary>
    public void FirstDiveImpact()
    {
        if (waterExists)
            SimplePool.Spawn(waterParticlesPrefab, model.position);
    }
}
