/*
 * Static state shared across scenes: canvas and effect references, level and score counters, coin
 * and diamond totals, bonus and ad flags, and music and volume settings. Static fields keep their
 * values across scene loads. Scripts check OneStart to restore values from PlayerPrefs only on the
 * first run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GL {
	
	public static Transform CanvasTransform;
	public static Transform effectTextPoints;
	public static Vector3 TRTextPoints;
    public static Transform effectMonets;
    public static Vector3 TRTextMonets;
    public static int[] MapLevelPoints;
    public static DateTime LiveTime;
	public static DateTime LiveTimeAds;
	public static Transform TranslObject;
	public static Transform Sound_boom;
	
	public static int AmountElement = 50;
	
	public static float prZnPrBar = 0;
	public static int prLevel = 0;
	public static int PRpointsFull = 0;
	public static int pointsFull = 0;
	//текущий уровень
	public static int level = 0;
	//текущие очки
	public static int points = 0;
	
	/// <summary>
	/// Elements currently in play; DestructElement removes its own Transform from this list before
	/// destroying itself.
	/// </summary>
	public static List<Transform> ElGen = new List<Transform>();
	
	public static bool ModeDemon = false;
	
	public static bool OneStart = true;

    public static int AmountsLive = 5;
	
	public static int AmountsMonets = 0;
	public static int AmountsMonetsMenu = 0;
	//колмчество монет всего
	public static int AmountsMonetsFull = 0;
	//колмчество алмазов всего
	public static int AmountsAlmazFull = 0;
	
	public static bool FlagAdsRewarted = false;
	
	//флаг Обмен монет
	public static bool FlagScore = false;
	public static bool FlagCoin = false;
	public static bool FlagTime = false;
	public static bool Flag54 = false;
	
	public static int ModeMenuTrade = 0;
	public static bool FlagGiro = false;
	public static bool FlagAds = true;
	/// <summary>
	/// AddFruct compares this with 3 to decide whether to show the interstitial, then resets it to
	/// 0 and saves it.
	/// </summary>
	public static int counterAds = 0;
	
	/// <summary>
	/// Shared sound pitch, raised by 0.01 for each destroyed element and capped at 1.5.
	/// </summary>
	public static float Pith = 1;
	
	//номер трека
	public static int NumberMusic = 0;
	public static int MaxNumberMusic = 1;

    public static float VolumeSound = 0.5f;
    public static float VolumeMusic = 0.25f;
}
