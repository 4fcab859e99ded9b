using UnityEngine;
using UnityEngine.Events;

public class Blink : MonoBehaviour {
  
  public float timeVisibleS = 1f;
  public float timeInvisibleS = 1f;

  public float startTimeOffsetS;

  public bool startVisible = true;

  // Assign a callback to show the blink visualization
  public UnityEvent onBlink;

  CanvasGroup canvasGroup;

  // On or off? 
  bool stateVisible;

  // How long have we been in the current state?
  float stateTimeElapsedS;

  // Limit for the current state
  float stateTimeLimitS;

  #region Unity Methods

  void Awake() {
    canvasGroup = GetComponent<CanvasGroup>();

    stateVisible = startVisible;

    Refresh();
    ResetState();

    // Set after ResetState, which zeroes the timer; a positive offset delays the first toggle,
    // e.g. offset 0.5 with 1s visible gives the first toggle after 1.5s.
    stateTimeElapsedS = -startTimeOffsetS;
  }

  void Update() {
    stateTimeElapsedS += Time.deltaTime;

    // The leftover time past the limit is dropped, so each period runs slightly long by up to one
    // frame.
    if (stateTimeElapsedS >= stateTimeLimitS) {
      stateVisible = !stateVisible;
      ResetState();

      // onBlink fires only on the switch to visible, never on the switch to invisible.
      if (stateVisible) {
        onBlink.Invoke();
      }

      Refresh();
    }
  }

  #endregion

  void ResetState() {
    stateTimeElapsedS = 0;
    stateTimeLimitS = stateVisible ? timeVisibleS : timeInvisibleS;
  }

  void Refresh() {
    canvasGroup.alpha = stateVisible ? 1 : 0;
  }
}
