/*
 * One move owned by a monster, copied field by field from a WazaMaster row so later edits do not
 * touch the master; MonsterData's enemy constructor makes one per listed move.
 */
using UnityEngine;

public class WazaData {

	private int wazaNo;
	private string wazaName;
	private string effectName;
	private int sound;
	private int lv;
	private float power;
	private float acc;
	private int priority;
	private bool magicFlug;
	private float faintRate;
	private string description;

	/// <summary>
	/// Lv has no master column and is left at 0 here.
	/// </summary>
	public WazaData(WazaMaster waza)
    {
		wazaNo = waza.WazaNumber;
		effectName = waza.Effect;
		wazaName = waza.WazaName;
		sound = waza.Sound;
		power = waza.Power;
		acc = waza.Acc;
		priority = waza.Priority;
		magicFlug = waza.MagicFlug;
		faintRate = waza.FaintRate;
		description = waza.Description;
	}

	/// <summary>
	/// Leaves every field at its default: null strings, zeros and false.
	/// </summary>
	public WazaData(){
	}

	public string EffectName{
		get{return effectName;}
		set{effectName = value;}
	}

	public int Lv{
		get{return lv;}
		set{lv = value;}
	}

	public float Power{
		get{return power;}
		set{power = value;}
	}

	public float Acc{
		get{return acc;}
		set{acc = value;}
	}

	public int Priority{
		get{return priority;}
		set{priority = value;}
	}

	public string WazaName{
		get{return wazaName;}
		set{wazaName = value;}
	}

	public int Sound{
		get{return sound;}
		set{sound = value;}
	}

	public bool MagicFlug{
		get{return magicFlug;}
		set{magicFlug = value;}
	}

	public float FaintRate{
		get{return faintRate;}
		set{faintRate = value;}
	}

	public string Description{
		get{return description;}
		set{description = value;}
	}

	/// <summary>
	/// WazaNo holds the master's WazaNumber when built from a row.
	/// </summary>
	public int WazaNo { get => wazaNo; set => wazaNo = value; }
}
