using UnityEngine;

/// <summary>
/// A bus's four stats, as fractions that fill the garage's bars.
/// </summary>
public class StatesHandler : MonoBehaviour
{
    public float accelaration;
    public float speed;
    public float sterngth;
    public float handling;
}
