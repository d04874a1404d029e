using UnityEngine;

/// <summary>
/// How many more enemies each bought pass arrow lets into the field.
/// </summary>
internal struct MaxEnemyNumbers
{
    public static int addition = 2;
}

/// <summary>
/// Holds the cap on enemies in the field.
/// </summary>
public class EnemyMaker : MonoBehaviour {
    public static EnemyMaker instance;

    public int maxNumberOfEnemy;

    void Awake()
    {
        instance = this;
    }
}
