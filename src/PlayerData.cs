/*
 * A ScriptableObject of player settings plus the best money value and height for each mode, which
 * GameData stores as JSON. Music and sound default to on.
 */
using UnityEngine;

[CreateAssetMenu]
public class PlayerData : ScriptableObject
{
    public int playTimes;
    public float playMoney;
    public float highest10_Val;
    public float highest100_Val;
    public float highest1000_Val;
    public float highest10_High;
    public float highest100_High;
    public float highest1000_High;
    public bool isMusicOn = true;
    public bool isSoundOn = true;
}
