using UnityEngine;

/// <summary>
/// Game-wide state. Cash holds the balance after the latest purchase in the weapon shop.
/// </summary>
public class GameController : MonoBehaviour
{
    public static int Cash;
}
