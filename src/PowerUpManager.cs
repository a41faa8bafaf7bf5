using System.Collections.Generic;

/// <summary>
/// Keeps the power-ups that the player has taken, in order. Reached as Singleton&lt;PowerUpManager&gt;.Instance.
/// </summary>
public class PowerUpManager
{
    public List<CustomizablePowerUp> PowerUps = new List<CustomizablePowerUp>();

    public void Add(CustomizablePowerUp powerUp)
    {
        PowerUps.Add(powerUp);
    }
}
