using UnityEngine;

public class Trailer : MonoBehaviour {
  
  public GameObject wheelLeftPrefab;
  public GameObject wheelRightPrefab;

  public Transform[] wheelsLeft;
  public Transform[] wheelsRight;

  #region Unity Methods

  /// <summary>
  /// Runs in Awake so the arrays already hold the replacement transforms before any other script's
  /// Start reads them.
  /// </summary>
  void Awake() {
    Transform xformComponent = GetComponent<Transform>();
    ReplaceWheels(ref wheelsLeft, wheelLeftPrefab, xformComponent);
    ReplaceWheels(ref wheelsRight, wheelRightPrefab, xformComponent);
  }

  #endregion

  /// <summary>
  /// Swaps each non-null node in place for a fresh prefab instance under wheelParent, keeping its
  /// name and local position but resetting local rotation to identity.
  /// </summary>
  private static void ReplaceWheels(ref Transform[] wheelNodes, GameObject wheelPrefab, Transform wheelParent) {

    // Without a prefab a warning is logged and the original wheels stay.
    if (null == wheelPrefab) {
      Debug.LogWarning(string.Format("trailer {0} is missing a wheel prefab", wheelParent.name));
      return;
    }

    for (int i = 0; i < wheelNodes.Length; ++i) {
      Transform originalXform = wheelNodes[i];

      // Empty slots in the array are skipped and stay null.
      if (null == originalXform) {
        continue;
      }

      GameObject replacementWheelObject = Instantiate(wheelPrefab);
      replacementWheelObject.name = originalXform.name;
      Transform replacementWheelXform = replacementWheelObject.GetComponent<Transform>();

      // Set replacement wheel transform to match original
      replacementWheelXform.parent = wheelParent;
      replacementWheelXform.localPosition = originalXform.localPosition;
      replacementWheelXform.localRotation = Quaternion.identity;

      // Destroy original wheel
      originalXform.parent = null;
      Destroy(originalXform.gameObject);

      // Length of the array can't change, so we'll just assign the new wheel
      // to the old location
      wheelNodes[i] = replacementWheelXform;
    }
  }
}
