using System;
using UnityEngine;

/// <summary>
/// The package check of the channels that AppStart.SetSDKType names: ClientUpdate hands it the update
/// XML (its "@apkVersion2" is the newest package) and, before the asset update, asks whether the
/// installed package is older, which the update view then tells the player.
/// </summary>
public class UpdateDataManager : MonoBehaviour
{
    public static UpdateDataManager Instance;

    public string LocalApkVersion = string.Empty;

    private string serverApkVersion = string.Empty;
    private bool updating;

    private void Awake()
    {
        Instance = this;
    }

    public void SetPkgConfig(XMLNode xml)
    {
        serverApkVersion = xml.GetNode("root>0")["@apkVersion2"] as string ?? string.Empty;
    }

    public void CheckUpdate()
    {
        updating = true;
        if (serverApkVersion != string.Empty && LocalApkVersion != string.Empty
            && Convert.ToUInt32(serverApkVersion) > Convert.ToUInt32(LocalApkVersion))
        {
            UpdateView.Instance.SetNewApkVersion();
        }
        updating = false;
    }

    public bool CheckUpdating()
    {
        return updating;
    }
}
