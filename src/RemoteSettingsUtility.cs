/*
 * Holds the general game config and reloads it from Unity Remote Settings on each update, keeping
 * the serialized defaults when the key is missing or empty.
 */
using UnityEngine;

public class RemoteSettingsUtility : MonoBehaviour
{
    private static RemoteSettingsUtility instance;
    public static RemoteSettingsUtility Instance { get => instance; }

    [SerializeField] private GeneralGameConfig _generalConfig;
    public GeneralGameConfig GeneralConfig { get { return _generalConfig; } }

    /// <summary>
    /// A duplicate destroys itself and returns before loading, so only the first instance loads the
    /// config at startup.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        UpdateConfig();
    }

    /// <summary>
    /// Subscription follows the enabled state, so a disabled instance stops reloading on updates.
    /// </summary>
    private void OnEnable()
    {
        RemoteSettings.Updated += UpdateConfig;
    }


    private void OnDisable()
    {
        RemoteSettings.Updated -= UpdateConfig;
    }

    public void UpdateConfig()
    {
        if (RemoteSettings.HasKey(_generalConfig.ConfigKey) && !string.IsNullOrEmpty(RemoteSettings.GetString(_generalConfig.ConfigKey)))
        {
            LoadConfig(RemoteSettings.GetString(_generalConfig.ConfigKey));
            Debug.Log("saved remote setting");
        }
        else
        {
            Debug.Log("default remote setting");
        }
    }

    private void LoadConfig(string encryptedString)
    {
        _generalConfig.LoadGameConfig(encryptedString);
    }
}
