/*
 * Gives each subclass T one shared instance. On first access it loads from JSON kept in
 * PlayerPrefs under T's full type name, or creates new T() when nothing is stored. Save writes the
 * instance back; Reset removes the entry and clears the instance so the next access builds a fresh
 * default.
 */
using UnityEngine;
using LitJson;
using System;

/// <summary>
/// データがある場合はセーブデータから取得し、ないなら生成させ
/// シングルトンにさせるClass
/// </summary>
public abstract class SavableSingleton<T> where T : SavableSingleton<T>, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                // Converters are registered before the first load: floats go out as doubles and
                // come back through Convert.ToSingle, decimals travel as strings, and ints can
                // fill long fields.
                JsonMapper.RegisterExporter<float>((float obj, JsonWriter writer) => { writer.Write(Convert.ToDouble(obj)); });
                JsonMapper.RegisterExporter<decimal>((decimal obj, JsonWriter writer) => { writer.Write(Convert.ToString(obj)); });
                JsonMapper.RegisterImporter<double, float>(Convert.ToSingle);
                JsonMapper.RegisterImporter<int, long>(Convert.ToInt64);
                JsonMapper.RegisterImporter<string, decimal>(Convert.ToDecimal);

                // セーブデータがあれば取得し、なければセーブデータを新規作成する
                var saveJson = PlayerPrefs.GetString(GetSaveKey());
                if (saveJson.Length > 0)
                {
                    instance = JsonMapper.ToObject<T>(saveJson);
                }
                else
                {
                    instance = new T();
                }
            }
            return instance;
        }
    }


    /// <summary>インスタンスをJSONにしてPlayerPrefsに保存する</summary>
    public void Save()
    {
        PlayerPrefs.SetString(GetSaveKey(), JsonMapper.ToJson(this));
        PlayerPrefs.Save();
    }


    /// <summary>インスタンスをリセットする</summary>
    public void Reset()
    {
        PlayerPrefs.DeleteKey(GetSaveKey());
        instance = null;
    }

    private static string GetSaveKey()
    {
        // Renaming or moving T changes this key, and the old save is no longer found.
        return typeof(T).FullName;
    }
}
