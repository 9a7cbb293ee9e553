/*
 * Game-over screen that slides in a header, three score boxes and a bottom bar with staggered
 * delays. Once the last box lands, it counts the run's coins and then its distance up from zero.
 * The run values come from PlayerController.INSTANCE, or from fixed test numbers when there is no
 * player. A gameplay mixer parameter fades from 1 to 0 while the screen is up and is reset to 1 in
 * OnDestroy. The Home, Restart and Shop buttons share the completed flag, so only the first press
 * loads a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using SolreVio.SoundControl;
using EvmeLin.Target;

public class UIGameOverController : MonoBehaviour {

    [Target]
    public RectTransform imageHeader;
    [Target]
    public RectTransform boxScore;
    [Target]
    public RectTransform boxDistance;
    [Target]
    public RectTransform boxTotalCoins;
    [Target]
    public Text textScore;
    [Target]
    public Text textDistance;
    [Target]
    public Text textTotalCoins;
    [Target]
    public Image boxScoreIcon;
    [Target]
    public RectTransform bottomArea;

    public UnityEngine.Audio.AudioMixer mixer;
    public string gameplayVolumeParam;
    public SolreVio.LerpMoveValue volumeSpeed;
    /// <summary>
    /// Current gameplay volume. It starts at 1 in Start and is moved toward 0 each frame.
    /// </summary>
    float vol;

    public VoiceLine voiceLineOpenGameOver;
    public VoiceLine voiceLineNewHighScore;

    public float animateTime = 0.75f;
    public float delayInterval = 0.15f;
    public float wobbleScale = 1.25f;
    public float increaseScoresLerpSpeed = 4f;
    public float increaseScoresMoveSpeed = 10f;

    RectTransform canvasTransform;

    float coins, distance;
    /// <summary>
    /// Values currently displayed, kept as floats so they can be eased. The equality checks in
    /// Update stop the counting once these reach their targets.
    /// </summary>
    float showCoins, showDistance;

    float previousCoins;

    bool moveScores;

    bool completed;

    void Start() {
        canvasTransform = (RectTransform) gameObject.GetComponentInParent<Canvas>().transform;

        vol = 1f;
        Show();
    }

    void OnDestroy() {
        // Restores the gameplay volume parameter so the next scene does not stay silent.
        mixer.SetVolumeParameter(gameplayVolumeParam, 1f);
    }

    public void Show() {
        if (PlayerController.INSTANCE != null) {
            boxScoreIcon.color = LevelCoinColorController.GetCoinColor();
            coins = PlayerController.INSTANCE.playerState.coins;
            distance = PlayerController.INSTANCE.playerState.distance;
        }
        else {
            // Testing purposes
            coins = 1336f;
            distance = 564f;
        }

        // The saved total minus this run's coins. For example, with 500 saved and 120 earned, the
        // total starts at 380 and counts up to 500 as the score counts 0 to 120.
        previousCoins = (SaveDataController.coins - coins);

        textTotalCoins.text = ((int) previousCoins) + string.Empty;
        showCoins = 0f;
        showDistance = 0f;

        // SetY places the element at its offscreen start and returns its layout Y, so the tween
        // flies back to where it was laid out. The header starts at y 550.
        LeanTween.moveY(imageHeader, SetY(imageHeader, 550f), animateTime).setEase(LeanTweenType.easeOutCubic).setIgnoreTimeScale(true);
        // Each box starts two canvas widths to the right. With the defaults, the delays are 0.15,
        // 0.30 and 0.45 seconds, and the bottom bar follows at 0.60.
        LeanTween.moveX(boxScore, SetX(boxScore, canvasTransform.sizeDelta.x * 2f), animateTime).setDelay(delayInterval).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true);
        LeanTween.moveX(boxDistance, SetX(boxDistance, canvasTransform.sizeDelta.x * 2f), animateTime).setDelay(delayInterval * 2).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true);
        // Counting begins only when the third box has arrived.
        LeanTween.moveX(boxTotalCoins, SetX(boxTotalCoins, canvasTransform.sizeDelta.x * 2f), animateTime).setDelay(delayInterval * 3).setEase(LeanTweenType.easeOutBack).setOnComplete(StartScores).setIgnoreTimeScale(true);
        LeanTween.moveY(bottomArea, SetY(bottomArea, -canvasTransform.sizeDelta.y * 2f), animateTime).setDelay(delayInterval * 4).setEase(LeanTweenType.easeOutCubic).setIgnoreTimeScale(true);
    }

    void StartScores() {
        moveScores = true;

        if (PlayerController.INSTANCE != null && PlayerController.INSTANCE.playerState.highscoreAchieved) {
            voiceLineNewHighScore.PlayVoiceLine();
        }
        else {
            voiceLineOpenGameOver.PlayVoiceLine();
        }
    }

    void Update() {
        if (moveScores) {
            if (showCoins != coins) {
                // Lerp alone slows down and never quite arrives, so MoveTowards adds a minimum
                // step that lets the value land exactly on the target. For example, going from 0
                // toward 100 with dt 0.02 gives 8 from Lerp plus 0.2, which is 8.2.
                showCoins = Mathf.Lerp(showCoins, coins, increaseScoresLerpSpeed * Time.unscaledDeltaTime);
                showCoins = Mathf.MoveTowards(showCoins, coins, increaseScoresMoveSpeed * Time.unscaledDeltaTime);

                textScore.text = ((int) showCoins) + string.Empty;
                textTotalCoins.text = ((int) (previousCoins + showCoins)) + string.Empty;

                // The box gets one elastic wobble from wobbleScale back to 1 when its count
                // finishes.
                if (showCoins == coins) {
                    boxScore.transform.localScale = Vector3.one * wobbleScale;
                    LeanTween.scale(boxScore, Vector3.one, animateTime).setEase(LeanTweenType.easeOutElastic).setIgnoreTimeScale(true);
                }
            }
            else {
                // Distance starts counting only after the coin count has finished.
                if (showDistance != distance) {
                    showDistance = Mathf.Lerp(showDistance, distance, increaseScoresLerpSpeed * Time.unscaledDeltaTime);
                    showDistance = Mathf.MoveTowards(showDistance, distance, increaseScoresMoveSpeed * Time.unscaledDeltaTime);

                    textDistance.text = ((int) showDistance) + string.Empty;

                    if (showDistance == distance) {
                        boxDistance.transform.localScale = Vector3.one * wobbleScale;
                        LeanTween.scale(boxDistance, Vector3.one, animateTime).setEase(LeanTweenType.easeOutElastic).setIgnoreTimeScale(true);
                    }
                }
            }
        }

        // The volume fade runs from the first frame, independent of the score animation.
        if (vol > 0) {
            vol = volumeSpeed.Move(vol, 0f, Time.unscaledDeltaTime);
            mixer.SetVolumeParameter(gameplayVolumeParam, vol);
        }
    }

    /// <summary>
    /// SetY and SetX write the new coordinate and return the previous one for use as a tween
    /// target.
    /// </summary>
    float SetY(RectTransform trf, float y) {
        Vector3 position = trf.anchoredPosition;
        float oldY = position.y;
        position.y = y;
        trf.anchoredPosition = position;
        return oldY;
    }

    float SetX(RectTransform trf, float x) {
        Vector3 position = trf.anchoredPosition;
        float oldX = position.x;
        position.x = x;
        trf.anchoredPosition = position;
        return oldX;
    }

    ///// onclick methodes /////

    public void HomeButton() {
        // Stops repeated presses from starting several scene loads.
        if (completed) {
            return;
        }
        completed = true;

        LoadScene("LevelSelect", (int) Constants.LevelNameIndex.levelSelect);
    }

    public void RestartButton() {
        if (completed) {
            return;
        }
        completed = true;

        // Restart reloads the generator scene under the name of the current level index.
        LoadScene("LevelGenerator", LevelManager.currentLevelIndex);
    }

    public void ShopButton() {
        if (completed) {
            return;
        }
        completed = true;

        LoadScene("Customizer", (int) Constants.LevelNameIndex.customizer);
    }

    void LoadScene(string sceneName, int index) {
        UILoadingController.LoadScene(sceneName, Constants.LEVELNAMES[index]);
        // The game-over scene is unloaded as the loading transition begins.
        UILoadingController.UnloadScenePreTransition("GameOver");
    }
}
