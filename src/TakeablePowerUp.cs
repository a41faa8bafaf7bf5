using UnityEngine;

/// <summary>
/// Sits on a trigger child of a power-up object. The parent must carry a CustomizablePowerUp.
/// </summary>
public class TakeablePowerUp : MonoBehaviour
{
    /// The custom powerup that we want to take
    private CustomizablePowerUp customPowerUp;

    /// <summary>
    /// Get the custom powerup from the parent object
    /// </summary>
    void Start () 
    {
        // Get the custom powerup component
        customPowerUp = transform.parent.gameObject.GetComponent<CustomizablePowerUp>();
    }

    /// <summary>
    /// When the object is taken, we destroye the parent who hold also the spawner component
    /// </summary>
    /// <param name="collider">the player</param>
    void OnTriggerEnter(Collider collider)
    {
        // Only for the player
        if (collider.tag == "Player")
        {
            // Call the power up manager who will call the powerup
            Singleton<PowerUpManager>.Instance.Add(customPowerUp);

            // Play pickup sound
            if (customPowerUp.pickUpSound != null)
            {
                // PlayClipAtPoint plays on its own temporary audio object, so the sound outlives
                // the parent destroyed below.
                AudioSource.PlayClipAtPoint(customPowerUp.pickUpSound, transform.position);
            }

            // Destroye the parent game object
            Destroy(this.transform.parent.gameObject);
        } 
    }
}
