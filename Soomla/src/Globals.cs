/*
 * Plain data types shared across the game. They cover serializable pairs of an id with a float or
 * bool value, enemy state with its UI and transform objects, score counters, rank entries with a
 * trophy sprite, and purchase progress flags. A notification permission enum sits alongside them.
 * None of them hold logic; other scripts fill and read them.
 */
using UnityEngine;
using System;

#region Structures
public struct gEvx
{
	public bool enemyDamage;
	public bool playerDamage;
}

[Serializable]
public struct enemyOp
{
    public int enemyID;
	public GameObject ui;
	public GameObject enemyTrans;
	public float health;
	public bool enabled;
}

[Serializable]
public struct playerScores
{
	public int currentScoreNumber;
	public int totalKilledNumber;
	public int headshotNumber;
}

[Serializable]
public struct playerRankValue {
	public int rank;
	public Sprite trophy;
	public int id;
	public string name;
	public int score;
}

[Serializable]
public struct valueFm {
	public int id;
	public float value;
}

[Serializable]
public struct valueSo {
	public int id;
	public bool value;
}

[Serializable]
public struct valueMinMax {
	public int minValue;
	public float maxValue;
}

[Serializable]
public struct buyI {
    public int coinsT;
    public bool finished;
    public bool loading;
}
#endregion

#region classes
public enum OSNotificationPermission
{
    NotDetermined,
    Denied,
    Authorized
}
#endregion
