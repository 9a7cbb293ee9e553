/*
 * Holds the fixed game data as static arrays: level names reached through the LevelNameIndex enum,
 * a hat name table with a matching hat price table, one four-digit key string per playable level,
 * and the tip strings. Arrays that share an index must stay in step, because a position taken from
 * one is used to read another.
 */
using UnityEngine;

public static class Constants
{
	/// <summary>
	/// The first ten values, level0 to level9, are 0 to 9; main, customizer and levelSelect follow
	/// as 10, 11 and 12.
	/// </summary>
	public enum LevelNameIndex
	{
		level0, level1, level2, level3, level4, level5, level6, level7, level8, level9, main, customizer, levelSelect
	}

	/// <summary>
	/// Casts the enum to its int and indexes LEVELNAMES, so GetLevelName(LevelNameIndex.main)
	/// returns the eleventh entry; reordering either list breaks the pairing.
	/// </summary>
	public static string GetLevelName(LevelNameIndex index)
    {
		return LEVELNAMES[(int)index];
    }

	/// <summary>
	/// 27 entries, matched position by position with HATPRICES.
	/// </summary>
	public static string[] HATNAMES = new string[]
	{
		"Krokobills Pet",
		"Stro Hoed",
		"Bowler",
		"Veiligheidshelm",
		"Krokobilly",
		"Hoorns",
		"Kroko's Kleine Helper",
		"Aladin",
		"Brandweerkrok",
		"DJ Krok",
		"Jager",
		"Krokoning",
		"Krokoknecht",
		"Wasbeer Pet",
		"Krock on!",
		"Musketeer",
		"Meeko",
		"Yarrrrr",
		"Agent",
		"Krokonijn",
		"Pasta",
		"Gladiator",
		"Ole!",
		"Ruimtevaarder",
		"Mr. Krok",
		"Jagerfly",
		"Heks"
	};

	/// <summary>
	/// One price per HATNAMES entry, in the same order; the trailing comments mirror the names. The
	/// first hat costs 0.
	/// </summary>
	public static int[] HATPRICES = new int[] 
	{ 
		0,		//"Krokobills Pet",
		500,		//"Stro Hoed",
		1000,	//"Bowler",
		750,		//"Veiligheidshelm",
		5000,	//"Krokobilly",
		750,		//"Hoorns",
		5000,	//"Kroko's Kleine Helper",
		1000,	//"Aladin",
		750,		//"Brandweerkrok",
		1000,	//"DJ Krok",
		500,		//"Jager",
		10000,	//"Krokoning",
		7500,	//"Krokoknecht",
		500,		//"Wasbeer Pet",
		2500,	//"Krock on!",
		1000,	//"Musketeer",
		750,		//"Meeko",
		1500,	//"Yarrrrr",
		2000,	//"Agent",
		1500,	//"Krokonijn",
		2000,	//"Pasta",
		2500,	//"Gladiator",
		1500,	//"Ole!",
		5000,	//"Ruimtevaarder",
		7500,	//"Mr. Krok",
		2500,	//"Jagerfly",
		2500		//"Heks"
	};

	public static string[] LEVELNAMES = new string[]
	{
		"Krokobill land", //LEVEL0", 
		"Snoep soep", //LEVEL1", 
		"Wild Wild West", //LEVEL2", 
		"Brrrrr...", //LEVEL3", 
		"Strand land", //LEVEL4", 
		"Schip ahoy!", //LEVEL5", 
		"Verlaten Woud", //LEVEL6", 
		"Plons", //LEVEL7", 
		"Ridder Rijk", //LEVEL8", 
		"Sterrenjacht", //LEVEL9"
		"Begin", // MAINMENU"
		"Winkel", // CUSTOMIZER
		"Werelden" // LEVELSELECT
	};

	/// <summary>
	/// Ten entries, one for each of level0 to level9; the menu entries have no key.
	/// </summary>
	public static string[] LEVELKEYS = new string[]
	{
		"0000",
		"2569",
		"0464",
		"9340",
		"5243",
		"0882",
		"1981",
		"2829",
		"1099",
		"1337"
	};

	/// <summary>
	/// Nineteen entries.
	/// </summary>
	public static string[] TIPS = new string[] 
	{
		"Pak de diamantjes!",
		"Veeg omhoog om te springen!",
		"Veeg omlaag om te duiken!",
		"Veeg opzij om van baan te veranderen!",
		"Soms is duiken beter dan springen!",
		"Nergens tegen aan zwemmen!",
		"Witte diamantjes zijn 10x waard!",
		"Verzamel alle letters voor 100 diamantjes!",
		"Ruil diamantjes in voor hoedjes!",
		"Geluid kan je uit zetten in het hoofdscherm.",
		"Sommige gevaren bewegen snel!",
		"Je kan het spel altijd even pauzeren.",
		"Je kan in de lucht van baan wisselen!",
		"Je moet niet te vroeg springen of duiken!",
		"Duiken is sneller na een sprong dan springen!",
		"Volg de diamantjes, ze wijzen de weg!",
		"Zoek de verstopte letters!",
		"Je kan altijd nog een keer proberen!",
		"Geef niet op, je wordt elke keer iets beter!"
	};
}
