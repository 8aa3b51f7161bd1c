// Stand-in for 2D Toolkit's camera (tk2dCamera, tk2dCameraResolutionOverride): keeps the scale mode set on it; nothing is drawn.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    private tk2dCameraResolutionOverride _currentResolutionOverride = new tk2dCameraResolutionOverride();

    public tk2dCameraResolutionOverride CurrentResolutionOverride
    {
        get { return _currentResolutionOverride; }
    }
}

[System.Serializable]
public class tk2dCameraResolutionOverride
{
    public enum AutoScaleMode
    {
        None,
        StretchToFit,
        FitWidth,
        FitHeight,
        FitVisible,
        ClosestMultipleOfTwo,
        PixelPerfect,
        Fill
    }

    public AutoScaleMode autoScaleMode = AutoScaleMode.None;
}
