using UnityEngine;

/// <summary>
/// Sits on a power-up object; TakeablePowerUp, on its trigger child, hands it to the PowerUpManager.
/// </summary>
public class CustomizablePowerUp : MonoBehaviour
{
    /// The sound played where the power-up is taken
    public AudioClip pickUpSound;
}
