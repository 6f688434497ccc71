/*
 * Handles main-menu buttons: load scene 1, load a saved scene index, quit, or raise a static
 * settings event. The cursor is hidden while this component is enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class MainMenuActions : MonoBehaviour
{
    [SerializeField] private GameObject _backMenu;
    [SerializeField] private GameObject _menu;

    public static event Action SettingMenu;

    private void Awake() {
        _menu.SetActive(false);
        Cursor.visible = false;
    }

    private void OnDisable() {
        Cursor.visible = true;
    }

    public void StartGame() {
        SceneManager.LoadScene(1);
    }

    public void StartLastCheckPoint() {
        // Without a saved index, this call does nothing.
        if (PlayerPrefs.HasKey("LastCheckPoint"))
            SceneManager.LoadScene(PlayerPrefs.GetInt("LastCheckPoint"));
    }

    public void ExitGame() {
        Application.Quit();
    }

    public void Settings() {
        // With no subscribers, pressing Settings has no effect.
        SettingMenu?.Invoke();
    }
}
