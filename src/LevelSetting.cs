/*
 * Holds a level's time limit in seconds, which also sets its star thresholds.
 */
using UnityEngine;

public class LevelSetting : MonoBehaviour
{
    public float LevelCompleteTime;
}
