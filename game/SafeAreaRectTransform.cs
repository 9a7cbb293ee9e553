using UnityEngine;

/// <summary>
/// # Safe Area Rect Transform Script.
/// </summary>
public class SafeAreaRectTransform : MonoBehaviour
{
    private enum Orientation
    {
        Landscape,
        Portrait
    }

    [Header("Landscape")]
    /// <summary>
    /// # Landscape Safe Area Bottom
    /// </summary>
    public bool landscapeBottom = false;
    /// <summary>
    /// # Landscape Safe Area Right
    /// </summary>
    public bool landscapeRight = false;
    /// <summary>
    /// # Landscape Safe Area Left
    /// </summary>
    public bool landscapeLeft = false;

    [Header("Portrait")]
    /// <summary>
    /// # Portrait Safe Area Top
    /// </summary>
    public bool portraitTop = false;
    /// <summary>
    /// # Portrait Safe Area Bottom
    /// </summary>
    public bool portraitBottom = false;

    // Target Components
    private RectTransform canvasRectTransform;
    private RectTransform rectTransform;

    // Private Variables
    private int currentRatio;

    /// <summary>
    /// # Awake
    /// </summary>
    private void Awake()
    {
        // Awake runs before Start, so both references exist when CheckForFormat uses them.
        GetTargetComponents();
    }

    /// <summary>
    /// # Start
    /// </summary>
    private void Start()
    {
        // Runs only once, so later rotation or resizing is not rechecked.
        CheckForFormat();
    }

    /// <summary>
    /// # Update
    /// </summary>
    private void Update()
    {

    }

    /// <summary>
    /// # Get Target Components
    /// </summary>
    private void GetTargetComponents()
    {
        // This object must sit under a Canvas, or this line throws.
        canvasRectTransform = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
        rectTransform = GetComponent<RectTransform>();
    }

    /// <summary>
    /// # Check For Format
    /// </summary>
    void CheckForFormat()
    {
        // Width over height, times 100, rounded. 1920x1080 gives 178, which matches neither case,
        // so offsets are cleared. Only the exact values 217 and 46 get insets.
        currentRatio = Mathf.RoundToInt((float)Screen.width / Screen.height * 100);

        if (currentRatio == 217)
        {
            Format(Orientation.Landscape);
        }
        else if (currentRatio == 46)
        {
            Format(Orientation.Portrait);
        }
        else
        {
            ResetFormat();
        }
    }

    /// <summary>
    /// # Format As Device
    /// </summary>
    private void Format(Orientation orientation)
    {
        Vector2 canvasRectTransformSizeDelta = canvasRectTransform.sizeDelta;
        if (orientation == Orientation.Landscape)
        {
            // A 2000x1000 canvas gives insets of 140 by 70.
            canvasRectTransformSizeDelta *= new Vector2(0.07f, 0.07f);
            rectTransform.offsetMin = new Vector2(landscapeLeft ? canvasRectTransformSizeDelta.x : 0f, landscapeBottom ? canvasRectTransformSizeDelta.y : 0f);
            // offsetMax is measured from the upper-right corner, so a negative x pulls the right
            // edge inward.
            rectTransform.offsetMax = new Vector2(landscapeRight ? -canvasRectTransformSizeDelta.x : 0f, 0);
        }
        else if (orientation == Orientation.Portrait)
        {
            canvasRectTransformSizeDelta *= new Vector2(0.05f, 0.05f);
            rectTransform.offsetMin = new Vector2(0f, portraitBottom ? canvasRectTransformSizeDelta.y : 0f);
            rectTransform.offsetMax = new Vector2(0f, portraitTop ? -canvasRectTransformSizeDelta.y : 0f);
        }
    }

    /// <summary>
    /// # Reset Format
    /// </summary>
    private void ResetFormat()
    {
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;
    }
}
