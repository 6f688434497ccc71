using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public Dropdown _resolutionDropdown;
    private Resolution[] _resolutions;


    private void Start() {
        // Очищаем выпадающий список разрешений
        _resolutionDropdown.ClearOptions();

        var options = new System.Collections.Generic.List<string>();
        _resolutions = Screen.resolutions;
        int CurrentResolutionIndex = 0;

        // Перебор всех доступных разрешений и создание списка значений для заполнения выпадающий список разрешений
        for (int i = 0; i < _resolutions.Length; i++) {
            string option = _resolutions[i].width + "x" + _resolutions[i].height;
            options.Add(option);

            // Only width and height are compared, so when one size has several refresh rates, the
            // last matching entry wins.
            if (_resolutions[i].width == Screen.currentResolution.width &&
                _resolutions[i].height == Screen.currentResolution.height) {
                CurrentResolutionIndex = i;
            }
        }

        // Добавление списка значений в выпадающий список разрешений
        _resolutionDropdown.AddOptions(options);

        // Обновляем отображаемое значение в выпадающем списке
        _resolutionDropdown.RefreshShownValue();

        // Called after the options are added, so the chosen index refers to an existing entry.
        LoadSettings(CurrentResolutionIndex);
    }

    public void SetFullscreen(bool isFullscreen) {
        //переключение полноэкранного режима
        Screen.fullScreen = isFullscreen;
    }

    /// <summary>
    /// The index maps straight into _resolutions because the dropdown options were built in the
    /// same order.
    /// </summary>
    public void SetResolution(int resolutionIndex) {
        //установка разрешений и переключение в полноэкранный режим, если он был включен
        var resolution = _resolutions[resolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }

    public void SaveSettings() {
        // Сохранение текущих параметров
        PlayerPrefs.SetInt("ResolutionPreference", _resolutionDropdown.value);
        // Stored as 0 or 1; LoadSettings turns any nonzero value back into true.
        PlayerPrefs.SetInt("FullscreenPreference", System.Convert.ToInt32(Screen.fullScreen));
    }

    public void LoadSettings(int currentResolutionIndex) {
        // Загрузка разрешения экрана

        if (PlayerPrefs.HasKey("ResolutionPreference")) {
            _resolutionDropdown.value = PlayerPrefs.GetInt("ResolutionPreference");
        }
        else {
            _resolutionDropdown.value = currentResolutionIndex;
        }

        // Загрузка режима окна
        if (PlayerPrefs.HasKey("FullscreenPreference")) {
            Screen.fullScreen = System.Convert.ToBoolean(PlayerPrefs.GetInt("FullscreenPreference"));
        }
        else {
            // With no saved preference the game starts fullscreen.
            Screen.fullScreen = true;
        }
    }
}
