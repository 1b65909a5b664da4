/*
 * Plain data for one level: its star count and whether it can be played.
 */
using UnityEngine;

public class LevelInfo
{
    int _starsCount;
    bool _isAvailable;

    public int StarsCount { get { return _starsCount; } set { _starsCount = value; } }
    public bool IsAvailable { get { return _isAvailable; } set { _isAvailable = value; } }
}
