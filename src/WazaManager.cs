/*
 * Holds the skill master data, loaded from WazaTable once when the single eagerly created instance
 * is built; WazaMasters lets callers read or replace that list.
 */
using System.Collections.Generic;
using UnityEngine;

public class WazaManager
{
    private static WazaManager instance = new WazaManager();
    private List<WazaMaster> wazaMasters;

    private WazaManager()
    {
        //マスタデータの読み込み
        WazaTable table = new WazaTable();
        table.Load();
        wazaMasters = table.All;
    }

    public static WazaManager Instance
    {
        get { return instance; }
    }
    public List<WazaMaster> WazaMasters
    {
        get { return wazaMasters; }
        set { wazaMasters = value; }
    }
}
