/*
 * Generic CSV loader for master data. MasterTableBase.Load reads a TextAsset from Resources,
 * treats the first line as header names, and turns each later line into a new T. Each row becomes
 * a header-to-cell dictionary that MasterBase.Load walks. SetField writes each cell into the
 * public or non-public instance property of the same name, converting it by the property's type.
 * Column order does not matter, but header names must match property names.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// マスターデータテーブルの基礎
/// </summary>
public class MasterTableBase<T> where T : MasterBase, new()
{
    protected List<T> masters;

    /// <summary>
    /// All is null until Load runs. Each Load replaces the list, dropping earlier rows.
    /// </summary>
    public List<T> All { get { return masters; } }

    /// <summary>
    /// ロード
    /// </summary>
    public void Load(string filePath)
    {
        // テキストアセット読み込み
        string fileData = ((TextAsset)Resources.Load(filePath, typeof(TextAsset))).text;

        // txtの改行コードが \r\n  だと正常に行区切りできないので 共通な \n に置き換える
        // 行末にコードがなくても強制的に追加して対応する
        fileData = fileData.Trim().Replace("\r", string.Empty) + "\n";

        // １行ごとのリスト
        List<string> lineList = fileData.Split('\n').ToList();

        // ヘッダ行の情報
        string[] headerElements = lineList[0].Split(',');

        // ヘッダー行を消去
        lineList.RemoveAt(0);

        //parse and add
        masters = new List<T>();
        // The forced trailing \n leaves a last empty element, which ParseLine drops.
        foreach(var line in lineList)
        {
            ParseLine(line, headerElements);
        }
    }

    private void ParseLine(string line,string[] headerElements)
    {
        // カンマで区切る
        string[] elements = line.Split(',');

        // 空行はスキップ
        if (elements.Length == 1)
        {
            // Any line without a comma lands here, not only blank lines, so a one-column table
            // yields no rows.
            return;

        }
        else if (elements.Length != headerElements.Length)
        {
            // A row whose cell count differs from the header, such as one with a comma inside a
            // cell, is logged and skipped.
            Debug.LogWarning(string.Format("can't load: {0}", line));
            return;
        }

        // 行単位の辞書
        var keyVals = new Dictionary<string, string>();

        for (int n = 0; n < elements.Length; n++)
        {
            // Repeated header names make Dictionary.Add throw.
            keyVals.Add(headerElements[n], elements[n]);
        }

        // マスターデータにデータをロードする
        var m = new T();
        m.Load(keyVals);
        masters.Add(m);
    }
}

/// <summary>
/// マスターデータ基礎
/// </summary>
public class MasterBase
{
    /// <summary>
    /// ロード
    /// </summary>
    public void Load(Dictionary<string, string> param)
    {
        foreach (string key in param.Keys)
        {
            SetField(key, param[key]);
        }
    }

    /// <summary>
    /// フィールド設定
    /// </summary>
    private void SetField(string key, string value)
    {
        // A header with no matching property leaves prop null, and reading PropertyType then
        // throws.
        var prop = GetType().GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // Properties of types outside this chain keep their default value. int.Parse uses the
        // current culture, while floats use the invariant culture, so "1.5" reads the same on
        // every locale.
        if(prop.PropertyType == typeof(int))
        {
            prop.SetValue(this, int.Parse(value),null);
        }
        else if(prop.PropertyType == typeof(string))
        {
            prop.SetValue(this, value, null);
        }
        else if(prop.PropertyType == typeof(float))
        {
            prop.SetValue(this, float.Parse(value, CultureInfo.InvariantCulture), null);
        }
        else if(prop.PropertyType == typeof(bool))
        {
            prop.SetValue(this, bool.Parse(value), null);
        }
        else if(prop.PropertyType == typeof(Model.MonsterAttribution))
        {
            // Enum.Parse matches member names case-sensitively and also accepts numeric strings.
            prop.SetValue(this, Enum.Parse(typeof(Model.MonsterAttribution),value),null);
        }
        else if (prop.PropertyType == typeof(Model.MonsterType))
        {
            prop.SetValue(this, Enum.Parse(typeof(Model.MonsterType), value), null);
        }
        else if (prop.PropertyType == typeof(Model.ItemKind))
        {
            prop.SetValue(this, Enum.Parse(typeof(Model.ItemKind), value), null);
        }
        else if (prop.PropertyType == typeof(Model.StatusKind))
        {
            prop.SetValue(this, Enum.Parse(typeof(Model.StatusKind), value), null);
        }
        else if (prop.PropertyType == typeof(Model.WazaKind))
        {
            prop.SetValue(this, Enum.Parse(typeof(Model.WazaKind), value), null);
        }
        else if (prop.PropertyType == typeof(Model.Skill))
        {
            prop.SetValue(this, Enum.Parse(typeof(Model.Skill), value), null);
        }
    }
}
