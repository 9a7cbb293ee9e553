/*
 * In-game HUD that shows coins and distance from the player state. Each time the shown value
 * changes, the number pops larger with a random tilt, and both decay back every frame. Awake
 * subscribes to player-hit and tutorial events, and OnDestroy removes the same handlers. The score
 * bars stay off to the left while the tutorial runs and slide home when it ends. On a player hit,
 * both bars leave to the left and the pause button leaves to the right.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SolreVio;
using EvmeLin.Target;

public class UIGamePlayController : MonoBehaviour {

    [Target]
    public Text textCoins;
    [Target]
    public Text textDistance;
    [Target]
    public Button buttonPause;
    [Target]
    public Image iconScore;
    [Target]
    public RectTransform imageScoreBg;
    [Target]
    public RectTransform imageDistanceBg;

    public float transitionTime;

    RectTransform canvas;

    PlayerState playerState;

    float coinsScale = 1f;
    float distanceScale = 1f;
    float coinsRotation = 0f;
    float distanceRotation = 0f;

    /// <summary>
    /// Resting X positions, captured in Awake before any tween moves the bars. UpdateShowBars
    /// returns the bars here.
    /// </summary>
    float imageScoreBgHomeX;
    float imageDistanceBgHomeX;

    UIPausedController pauseController;

    void Awake() {
        canvas = gameObject.GetComponent<RectTransform>();
        // Passing true finds the pause controller even when its object is inactive.
        pauseController = gameObject.GetComponentInChildren<UIPausedController>(true);

        buttonPause.onClick.AddListener(PauseButtonClicked);
        PlayerController.onPlayerHit += OnPlayerHit;
        TutorialController.onTutorialStart += UpdateShowBars;
        TutorialController.onTutorialEnd += UpdateShowBars;

        imageScoreBgHomeX = imageScoreBg.anchoredPosition.x;
        imageDistanceBgHomeX = imageDistanceBg.anchoredPosition.x;
    }

    void OnDestroy() {
        PlayerController.onPlayerHit -= OnPlayerHit;
        TutorialController.onTutorialStart -= UpdateShowBars;
        TutorialController.onTutorialEnd -= UpdateShowBars;
    }

    void Start() {
        // Caches the player state reference, so PlayerController.INSTANCE must exist by Start.
        playerState = PlayerController.INSTANCE.playerState;
        iconScore.color = LevelCoinColorController.GetCoinColor();
    }

    void Update() {
        UpdateScores();
    }

    void UpdateScores() {
        // Text is compared so the pop fires only when the displayed value changes. Distance is
        // compared rounded, so fractional progress does not pop every frame.
        if (textCoins.text != playerState.coins.ToString()) {
            textCoins.text = playerState.coins.ToString();

            coinsScale = 2.5f;
            // The integer overload returns a whole angle from -20 to 19 degrees.
            coinsRotation = Random.Range(-20, 20);
        }
        if (textDistance.text != Mathf.Round(playerState.distance).ToString()) {
            textDistance.text = Mathf.Round(playerState.distance).ToString();
            distanceScale = 2f;
            distanceRotation = Random.Range(-20, 20);
        }

        // Each frame removes a tenth of the gap to scale 1 and rotation 0. For example, a scale of
        // 2.5 becomes 2.35 and then 2.215. The decay is per frame, not per second.
        coinsScale -= (coinsScale - 1f) / 10f;
        coinsRotation -= coinsRotation / 10f;
        distanceScale -= (distanceScale - 1f) / 10f;
        distanceRotation -= distanceRotation / 10f;

        textCoins.transform.localScale = Vector3.one * coinsScale;
        textCoins.transform.localEulerAngles = new Vector3(0f, 0f, coinsRotation);
        textDistance.transform.localScale = Vector3.one * distanceScale;
        textDistance.transform.localEulerAngles = new Vector3(0f, 0f, distanceRotation);
    }

    void UpdateShowBars() {
        // Both tutorial events call this, and isRunning decides whether the bars hide or return.
        if (SingletonBehaviour<TutorialController>.instance.isRunning) {        
            // The bars snap instantly to one canvas width left of their anchor, with no tween.
            imageScoreBg.anchoredPosition = imageScoreBg.anchoredPosition.WithX(-canvas.sizeDelta.x);
            imageDistanceBg.anchoredPosition = imageDistanceBg.anchoredPosition.WithX(-canvas.sizeDelta.x);
        }
        else {
            LeanTween.moveX(imageScoreBg, imageScoreBgHomeX, transitionTime).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true);
            // The distance bar follows the score bar 0.25 seconds later.
            LeanTween.moveX(imageDistanceBg, imageDistanceBgHomeX, transitionTime).setEase(LeanTweenType.easeOutBack).setDelay(0.25f).setIgnoreTimeScale(true);
        }
    }

    void PauseButtonClicked() {
        pauseController.Open();
    }

    void OnPlayerHit() {
        LeanTween.moveX(imageScoreBg, -canvas.sizeDelta.x, transitionTime).setEase(LeanTweenType.easeInBack).setIgnoreTimeScale(true);
        LeanTween.moveX(imageDistanceBg, -canvas.sizeDelta.x, transitionTime).setEase(LeanTweenType.easeInBack).setIgnoreTimeScale(true);
        // The pause button moves to two canvas widths right, out of view.
        LeanTween.moveX(buttonPause.gameObject, canvas.sizeDelta.x * 2f, transitionTime).setEase(LeanTweenType.easeInBack).setIgnoreTimeScale(true);
    }
}
