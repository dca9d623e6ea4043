/*
 * Holds the game's tuning as an asset: starter and later level lists, a first reward, extra
 * seconds, a reward for each finished colour, colour sprites, power-up prices and a coin shop for
 * power-ups. GetItem looks up that shop by currency type.
 */
using System;
using Dalsaza.system.Currency;
using UnityEngine;

[CreateAssetMenu(menuName = "Dalsaza/Config", fileName = "Config")]
public class Config : ScriptableObject
{
    [Header("-> Levels")]
    public LevelData[] startetLevel;
    public LevelData[] levels;

    [Header("-> Reward")]
    public CurrencyManager.CurrencyNeeded firstReward;

    [Header("-> Seconds")]
    public float timeExtraChance = 30;
    public float timeExtraBooster = 30;
    public float freezeTimePowerUp_02 = 10;

    [Header("-> Reward Shower")]
    public CurrencyManager.CurrencyNeeded srExtraTime;
    /// <summary>
    /// One for each colour.
    /// </summary>
    public CurrencyManager.CurrencyNeeded[] srBottle;

    [Header("-> Colors")]
    public Sprite[] sprites;

    [Header("-> Power Up: the price of one use")]
    public CurrencyManager.CurrencyNeeded powerUp_01;
    public CurrencyManager.CurrencyNeeded powerUp_02;
    public Item[] items;

    public Item GetItem(CurrencyManager.CurrencyNeeded _need)
    {
        // Array.Find returns the first entry of the same type, or null when there is none; count
        // is ignored, so keep one entry per type.
        return Array.Find(items, x => x.item.type == _need.type);
    }

    [Serializable]
    public class Item
    {
        public CurrencyManager.CurrencyNeeded item;
        public CurrencyManager.CurrencyNeeded price;
    }
}
