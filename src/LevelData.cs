/*
 * A level asset. Its settings are kept in a serializable Data record: time, colour counts,
 * targets, bottle contents and flags. Target pairs a sprite with a count, which TargetShower
 * displays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Dalsaza/Level", fileName = "Level_")]
public class LevelData : ScriptableObject
{
    public Data data;

    [Serializable]
    public class Data
    {
        public string name;
        public float time = 60;
        /// <summary>
        /// Full bottles of each colour.
        /// </summary>
        public int[] collors;
        public bool toutorial;
        public bool haveTarget;
        /// <summary>
        /// Colour indices.
        /// </summary>
        public int[] targets;
        public List<int>[] bottles;
        public bool hideSecenderyItem;
        public int countFree = 2;
    }

    [Serializable]
    public class Target
    {
        public Sprite spr;
        public int count;
    }
}
