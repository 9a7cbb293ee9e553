/*
 * Plays a queue of TextDialog entries in an additive "Dialog" scene. Open stores the entries
 * statically and loads the scene, and Start marks the dialog active, animates it in and applies
 * the first entry. Each entry sets the spoken text, shows one character child and pops in up to
 * three option buttons. An entry without options advances on a mouse release once more than one
 * second has passed. An entry with options advances only through OnClickOption. OnTab hands the
 * chosen index, or -1 for a tap, to the entry's onComplete, then shows the next entry or hides and
 * unloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EvmeLin.Target;

public class UIDialogController : MonoBehaviour {
    [Target]
    public RectTransform imageBackground;
    [Target]
    public RectTransform containerCharacters;
    [Target]
    public RectTransform imageGradient;
    [Target]
    public Text textCharacter;
    [Target]
    public Button buttonOption0;
    [Target]
    public Button buttonOption1;
    [Target]
    public Button buttonOption2;
    [Target]
    public Text textOption0;
    [Target]
    public Text textOption1;
    [Target]
    public Text textOption2;

    public SolreVio.SoundControl.Sound swooshSound;

    /// <summary>
    /// Static because Open runs before this scene's instance exists. Start reads the first element,
    /// so at least one entry is required.
    /// </summary>
    static TextDialog[] targetTextDialogs;
    /// <summary>
    /// Set false at the start of Hide, so IsActive reports false already while the exit animation
    /// still plays.
    /// </summary>
    static bool isActive;
    int activeTextDialogIndex;
    /// <summary>
    /// Unscaled seconds since Show, the last tap advance or the last option click. It gates tap
    /// advancing.
    /// </summary>
    float activeTimer;

    void Start() {
        isActive = true;
        Show(0.5f);
        Apply(targetTextDialogs[0]);
    }

    void Hide(float time) {
        LeanTween.cancel(gameObject);
        LeanTween.cancel(buttonOption0.gameObject);
        LeanTween.cancel(buttonOption1.gameObject);
        LeanTween.cancel(buttonOption2.gameObject);

        LeanTween.alpha(imageBackground, 0f, time).setIgnoreTimeScale(true);
        LeanTween.alpha(imageGradient, 0f, time).setIgnoreTimeScale(true);
        // Buttons shrink in half the hide time, so they are gone before the background finishes
        // fading.
        LeanTween.scale(buttonOption0.gameObject, Vector3.zero, time / 2f).setEase(LeanTweenType.easeInBack).setIgnoreTimeScale(true);
        LeanTween.scale(buttonOption1.gameObject, Vector3.zero, time / 2f).setEase(LeanTweenType.easeInBack).setIgnoreTimeScale(true);
        LeanTween.scale(buttonOption2.gameObject, Vector3.zero, time / 2f).setEase(LeanTweenType.easeInBack).setIgnoreTimeScale(true);
        LeanTween.moveY(textCharacter.rectTransform, -Screen.height * 0.5f, time).setEase(LeanTweenType.easeInSine).setIgnoreTimeScale(true);
        // Unloading on completion removes this whole scene after the character container has slid
        // one screen height down.
        LeanTween.moveY(containerCharacters, -Screen.height, time).setEase(LeanTweenType.easeInSine).setIgnoreTimeScale(true).setOnComplete(() => {
            SceneManager.UnloadSceneAsync("Dialog");
        });

        isActive = false;
    }

    void Update() {
        activeTimer += Time.unscaledDeltaTime;
        if (Input.GetMouseButtonUp(0) && activeTimer > 1f) { //HACK zonder deze timer wordt je soms eerder weg gedownload, dan de dialoog letterlijk heeft uitgesproken
            // Entries with options ignore taps, so the player must pick a button.
            if (targetTextDialogs[activeTextDialogIndex].options.Count == 0) {
                OnTab(-1);
                activeTimer = 0f;
            }
        }
    }

    void OnTab(int index) {
        // onComplete is optional. It receives -1 for a tap or the option index for a button.
        targetTextDialogs[activeTextDialogIndex].onComplete?.Invoke(index);

        // On the last entry the dialog closes. Otherwise the next entry is applied and the
        // character container pops to mark the change.
        if (activeTextDialogIndex == targetTextDialogs.Length - 1) {
            Hide(0.5f);
        }
        else {
            activeTextDialogIndex++;
            Apply(targetTextDialogs[activeTextDialogIndex]);
            Reshow();
        }
    }

    void Show(float time) {
        swooshSound.Play();

        activeTimer = 0f;
        LeanTween.cancel(gameObject);
        LeanTween.alpha(imageBackground, 0.5f, time).setFrom(0f).setIgnoreTimeScale(true);
        LeanTween.alpha(imageGradient, 0.75f, time).setFrom(0f).setIgnoreTimeScale(true);
        LeanTween.moveY(textCharacter.rectTransform, 150f, time).setEase(LeanTweenType.easeOutSine).setFrom(-Screen.height * 0.5f).setIgnoreTimeScale(true);
        LeanTween.moveY(containerCharacters, 0f, time).setEase(LeanTweenType.easeOutSine).setFrom(-Screen.height).setIgnoreTimeScale(true);
    }

    void Reshow() {
        // Scales the characters from 0.8 back to 1 with an overshoot ease.
        LeanTween.scale(containerCharacters, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack).setFrom(Vector3.one * 0.8f).setIgnoreTimeScale(true);
    }

    void Apply(TextDialog textDialog) {
        textCharacter.text = textDialog.text;

        foreach (Transform child in containerCharacters) {
            child.gameObject.SetActive(false);
        }
        // characterIndex must be a valid child index of containerCharacters. Only that child is
        // left visible.
        containerCharacters.GetChild(textDialog.characterIndex).gameObject.SetActive(true);

        LeanTween.cancel(buttonOption0.gameObject);
        LeanTween.cancel(buttonOption1.gameObject);
        LeanTween.cancel(buttonOption2.gameObject);
        // All three buttons are collapsed first so unused ones stay hidden. For example, with two
        // options buttons 0 and 1 grow over 1 and 1.1 seconds, giving a staggered pop, while
        // button 2 stays at scale zero.
        buttonOption0.transform.localScale = Vector3.zero;
        buttonOption1.transform.localScale = Vector3.zero;
        buttonOption2.transform.localScale = Vector3.zero;
        if (textDialog.options.Count > 0) {
            LeanTween.scale(buttonOption0.gameObject, Vector3.one, 1f).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true);
            textOption0.text = textDialog.options[0].text;
            if (textDialog.options.Count > 1) {
                LeanTween.scale(buttonOption1.gameObject, Vector3.one, 1.1f).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true);
                textOption1.text = textDialog.options[1].text;
                if (textDialog.options.Count > 2) {
                    LeanTween.scale(buttonOption2.gameObject, Vector3.one, 1.2f).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true);
                    textOption2.text = textDialog.options[2].text;
                }
            }
        }
    }

    ///// onclick methodes /////

    public void OnClickOption(int index) {
        // The button's own mouse-up must not also tap past the next dialog.
        activeTimer = 0f;
        OnTab(index);
    }

    ///// static methods /////

    public static void Open(params TextDialog[] textDialogs) {
        // The array is kept as passed. params lets callers pass either one entry or several.
        targetTextDialogs = textDialogs;
        SceneManager.LoadScene("Dialog", LoadSceneMode.Additive);
    }

    public static bool IsActive() {
        return isActive;
    }
}
