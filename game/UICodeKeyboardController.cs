/*
 * Runs an on-screen code keypad in an additive scene and passes the typed string to a callback
 * supplied by the caller. Open stores the prompt, the callback and the target length in static
 * fields before loading the scene, because the scene's instance does not exist until then. Start
 * then copies the prompt into the view, resets the per-instance state and slides the panel in. Key
 * presses add or remove characters. Reaching the target length, or calling ConfirmCode, invokes
 * the callback once, and the exit tween unloads the scene and clears isOpen when it finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EvmeLin.Target;

[ExecuteInEditMode]
public class UICodeKeyboardController : MonoBehaviour {

    [Target]
    public RectTransform unlockArea;
    [Target]
    public GameObject keyArea;
    [Target]
    public Text textCharacter;
    [Target]
    public Text textCode;
    [Target]
    public RectTransform imageBackground;
    [Target]
    public RectTransform imageGradient;
    public SolreVio.SoundControl.Sound swooshSound;
    /// <summary>
    /// Set true in Start and set false only when the hide tween completes, so it stays true while
    /// the panel slides out.
    /// </summary>
    public static bool isOpen { get; protected set; }

    List<Button> keyButtons;
    string code;
    /// <summary>
    /// Guards ConfirmCode and CancelCode so the callback runs at most once and the hide animation
    /// is started only once, even if keys keep being pressed afterwards.
    /// </summary>
    bool done;

    protected static string text;
    protected static System.Action<string> codeCallback;
    /// <summary>
    /// A value below 1 turns off auto-confirm, so only an explicit ConfirmCode call submits.
    /// </summary>
    protected static int doneOnCount;

    void Awake() {
        // The class also runs in edit mode, so listeners and state are set up only during play.
        if (!Application.isPlaying) {
            return;
        }
        // On every button submit code-button press action
        keyButtons = new List<Button>(keyArea.GetComponentsInChildren<Button>());
        for (int i = 0; i < keyButtons.Count; i++) {
            // Each button's label is read from a Text on the button's own GameObject. Because
            // keyText is declared inside the loop, every delegate captures its own label.
            Text keyText = keyButtons[i].GetComponent<Text>();
            keyButtons[i].onClick.AddListener(delegate { KeyPress(keyText.text.ToLower()); });
        }
    }

    void Start() {
        if (!Application.isPlaying) {
            return;
        }
        textCharacter.text = text;
        code = string.Empty;
        done = false;
        isOpen = true;
        Show(0.5f);
    }

    public void Backspace() {
        KeyPress(BACK);
    }

    /// <summary>
    /// Key labels are lowercased before KeyPress, so a button whose label reads "Delete" in any
    /// casing also acts as backspace.
    /// </summary>
    const string BACK = "delete";

    void KeyPress(string key) {
        TapticEngine.TriggerLight();

        if (key == BACK) {
            // Backspace on an empty code does nothing rather than throwing from Substring.
            if (code.Length > 0) {
                code = code.Substring(0, code.Length - 1);
            }
        }
        else {
            code += key;
        }

        textCode.text = code;

        // With doneOnCount 4, the fourth character triggers ConfirmCode automatically. A count of
        // 0 never matches here.
        if (doneOnCount >= 1 && code.Length == doneOnCount) {
            ConfirmCode();
        }
    }

    public void ConfirmCode() {
        if (!done) {
            codeCallback.Invoke(code);
            done = true;
            Hide(0.5f);
        }
    }

    public void CancelCode() {
        if (!done) {
            done = true;
            Hide(0.5f);
        }
    }

    void Show(float time) {
        swooshSound.Play();
        LeanTween.cancel(gameObject);
        LeanTween.alpha(imageBackground, 1f, time).setFrom(0f).setIgnoreTimeScale(true);
        LeanTween.alpha(imageGradient, 0.75f, time).setFrom(0f).setIgnoreTimeScale(true);
        // The panel starts 1.5 screen heights below its resting place and eases up to y 0.
        LeanTween.moveY(unlockArea, 0f, time).setEase(LeanTweenType.easeOutSine).setFrom(-Screen.height * 1.5f).setIgnoreTimeScale(true);
    }

    void Hide(float time) {
        LeanTween.cancel(gameObject);
        LeanTween.alpha(imageBackground, 0f, time).setIgnoreTimeScale(true);
        LeanTween.alpha(imageGradient, 0f, time).setIgnoreTimeScale(true);
        // The scene is unloaded by the same name that Open loads, so the whole keypad scene,
        // including this object, goes away after the slide-out.
        LeanTween.moveY(unlockArea, -Screen.height * 1.5f, time).setEase(LeanTweenType.easeInSine).setIgnoreTimeScale(true).setOnComplete(() => {
            isOpen = false;
            SceneManager.UnloadSceneAsync("CodeKeyboard");
        });
    }

    public static void Open(string textParam, System.Action<string> codeCallbackParam, int doneOnCountParam) {
        text = textParam;
        codeCallback = codeCallbackParam;
        doneOnCount = doneOnCountParam;
        // Additive loading keeps the calling scene alive underneath the keypad.
        SceneManager.LoadScene("CodeKeyboard", LoadSceneMode.Additive);
    }
}
