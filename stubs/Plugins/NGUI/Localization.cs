// Stand-in for NGUI's Localization: the languages named in the header row of the Resources "Localization" CSV, and the chosen one kept in PlayerPrefs.
using UnityEngine;

public static class Localization
{
    static string[] mLanguages;

    public static string[] knownLanguages
    {
        get
        {
            if (mLanguages == null)
            {
                TextAsset asset = Resources.Load<TextAsset>("Localization");
                if (asset == null) return null;
                string header = asset.text.Split('\n')[0].Trim();
                string[] cols = header.Split(',');
                mLanguages = new string[cols.Length - 1];
                System.Array.Copy(cols, 1, mLanguages, 0, mLanguages.Length);
            }
            return mLanguages;
        }
    }

    public static string language
    {
        get
        {
            string[] known = knownLanguages;
            return PlayerPrefs.GetString("Language", known != null && known.Length > 0 ? known[0] : "English");
        }
        set { PlayerPrefs.SetString("Language", value); }
    }
}
