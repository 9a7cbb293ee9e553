using UnityEngine;

/// <summary>
/// # Safe Area Visualizer
/// </summary>
public class SafeAreaVisualizer : MonoBehaviour
{

}
