/*
 * Lazily loaded cache of master tables shared through one static instance. Each getter loads its
 * table on the first call and returns the same list on every later call.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSVLoader
{
    private List<MonsterMaster> monsterMasters;
    private List<ItemMaster> itemMasters;
    private List<EnamyMaster> enamyMasters;
    private MonsterCorMaster monsterCorData;
    private List<WazaMaster> wazaMasters;
    private List<EventMaster> eventMasters;
    private List<SkillMaster> skillMasters;

    /// <summary>
    /// Created at type initialization; Instance only builds a new one if this is null.
    /// </summary>
    static CSVLoader instance = new CSVLoader();

    private CSVLoader()
    {

    }

    public static CSVLoader Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            else
            {
                instance = new CSVLoader();
                return instance;
            }
        }
    }
    

    public List<MonsterMaster> GetMonstereData()
    {
        // Loaded once. Later calls return the same list object, so any change a caller makes to it
        // is seen by every other caller.
        if (monsterMasters == null)
        {
            MonsterTable monsterData = new MonsterTable();
            monsterData.Load();
            monsterMasters = monsterData.All;
        }

        return monsterMasters;
    }

    public List<ItemMaster> GetItemMaster()
    {
        if(itemMasters == null)
        {
            ItemDataTable itemData = new ItemDataTable();
            itemData.Load();
            itemMasters = itemData.All;
        }

        return itemMasters;
    }

    public MonsterCorMaster GetMonsterCorData()
    {
        if (monsterCorData == null)
        {
            MonsterCorTable corData = new MonsterCorTable();
            corData.Load();
            // Keeps only the row indexed by the current successData monster's MonsterNumber, e.g.
            // number 3 gives All[3]. It is cached, so after the monster changes the old row is
            // still returned until MonsterCorData is set to null.
            monsterCorData = corData.All[SavableSingleton<SaveData>.Instance.successData.MonsterData.MonsterNumber];
        }
        return monsterCorData;
    }

    public List<EnamyMaster> GetEnamyMasters()
    {
        if(enamyMasters == null)
        {
            EnamyTable enamyData = new EnamyTable();
            enamyData.Load();
            enamyMasters = enamyData.All;
        }
        return enamyMasters;
    }

    public List<WazaMaster> GetWazaMasters()
    {
        if(wazaMasters == null)
        {
            WazaTable wazaTable = new WazaTable();
            wazaTable.Load();
            wazaMasters = wazaTable.All;
        }
        return wazaMasters;
    }

    public List<EventMaster> GetEventMasters()
    {
        if(eventMasters == null)
        {
            EventTable eventData = new EventTable();
            eventData.Load();
            eventMasters = eventData.All;
        }

        return eventMasters;
    }

    public List<SkillMaster> GetSkillMasters()
    {
        if(skillMasters == null)
        {
            SkillTable skillData = new SkillTable();
            skillData.Load();
            skillMasters = skillData.All;
        }
        return skillMasters;
    }

    /// <summary>
    /// Setting null here makes the next GetMonsterCorData reload for the current monster.
    /// </summary>
    public MonsterCorMaster MonsterCorData
    {
        get
        {
            return monsterCorData;
        }
        set
        {
            monsterCorData = value;
        }
    }
}
