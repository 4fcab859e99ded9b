using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class ScreenTitle : MonoBehaviour {
  public Text prompt;
  public Text downloadPrompt;

  [SerializeField] AudioListener audioListener;
  [SerializeField] TextAsset[] strings;

  bool downloadingExpansion;
  bool inputEnabled;
  bool canLoadGame;
  bool socialInitialized;

  #region Animation Messages

  // Callback at the end of the Intro state
  public void OnIntroFinished() {
    inputEnabled = true;
  }

  // Callback return from the PressStart state
  public void OnPressStart() {
    inputEnabled = false;
    GetComponent<Animator>().Play("Outro");

    Ralleno.AchievementManager.GetInstance();
    Ralleno.SocialManager.Initialize();
    StoreManager.Initialize();

    // Removing the title's EventSystem here stops it from handling input once the game scene
    // loads.
    Destroy(EventSystem.current.gameObject);
  }

  // Callback at the end of the Outro state
  public void OnOutroFinished() {
    canLoadGame = true;
  }

  // Callback once the game has been loaded
  public void OnGameLoaded() {
    Destroy(gameObject);
  }
  #endregion

  #region Coroutines

  IEnumerator LoadAsync() {
    // Always give Unity a chance to do its thing before starting up again
    yield return null;

    Radio.Create();

    float startLoadTimeS = Time.realtimeSinceStartup;
    yield return Application.LoadLevelAdditiveAsync("map_1");
    float stopLoadTimeS = Time.realtimeSinceStartup;

    Debug.Log("map_1 loaded in " + (stopLoadTimeS - startLoadTimeS));

    // The game scene waits until the outro has finished and both social and store setup have
    // reported in, in any order.
    do {
      yield return null;
    } while (!canLoadGame || !socialInitialized || !StoreManager.StoreInitialized);

    // Store the parent object of the map (LEVEL) and prevent it from being destroyed
    GameObject mapObj = GameObject.Find("LEVEL");
    DontDestroyOnLoad(mapObj);

    startLoadTimeS = Time.realtimeSinceStartup;
    yield return Application.LoadLevelAdditiveAsync("main_game");
    stopLoadTimeS = Time.realtimeSinceStartup;

    Debug.Log("main_game loaded in " + (stopLoadTimeS - startLoadTimeS));

    // Disabled after main_game loads, presumably because that scene brings its own listener and
    // Unity warns when two are active.
    audioListener.enabled = false;

    yield return null;

    // The extra frame lets the newly loaded scene run its startup before the Loaded trigger is
    // sent.
    GetComponent<Animator>().SetTrigger("Loaded");
  }
  #endregion

  #region Event Handlers

  void OnSocialInitialized(bool success) {
    // Unsubscribes itself so it only handles the first initialization; socialInitialized is set
    // whether or not success is true.
    Ralleno.SocialManager.onInitialized -= OnSocialInitialized;
    socialInitialized = true;
  }
  #endregion

  #region Unity Messages

  void Awake() {
    if (SteamManager.Initialized) {
      Debug.Log("SteamManager Initialized");
    }
  }

  // Use this for initialization
  void Start() {
    // Subscribed before LoadAsync starts, because the coroutine waits on socialInitialized.
    Ralleno.SocialManager.onInitialized += OnSocialInitialized;
    GetComponent<Animator>().SetTrigger("Intro");

    StartCoroutine("LoadAsync");
  }

  // Update is called once per frame
  void Update() {
    if (downloadingExpansion) {
      downloadingExpansion = false;
    }

    // OnPressStart clears inputEnabled, so a key press only starts the game once.
    if (inputEnabled || downloadingExpansion) {
      if (Input.GetKeyDown("escape")) {
        Application.Quit();
      } else if (Input.anyKeyDown) {
        OnPressStart();
      }
    }
  }
  #endregion
}
