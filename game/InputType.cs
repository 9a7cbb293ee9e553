/// <summary>
/// The swipes a tutorial step can ask for; none means the step does not wait for a swipe.
/// </summary>
public enum InputType { none, swipeLeft, swipeRight, swipeUp, swipeDown }
