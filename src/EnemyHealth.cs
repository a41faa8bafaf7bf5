using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tracks enemy health, colours its bar, and on death plays the explosion sound, adds to the
/// survival score and spawns the death effect.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    //The various prefabs that instantiate and spawn depending on the object it collides with
    public GameObject DeathEffect;

    /// Enemies Health Bar UI
    private Image healthBar;

    //Enemies Max Health
    private float EnemyMaxHealth = 100;
    //Enemies Current Health
    [Range(0.0f, 100.0f)]
    public float EnemyCurHealth = 100.0f;

    //Sphyre detection radius for damage
    private Transform explosion;
    public int BlastDetectionRadius;

    //Set once the death branch has run
    private bool dead;

    public int RifleHealthDamage;
    public int SniperHealthDamage;
    public int HeavyHealthDamage;

    //Find Enemies Health
    void Start()
    {
        healthBar = transform.FindChild("enemyCanvas").FindChild("EnemyHealthBarFrame").FindChild("EnemyHealthBarFill").GetComponent<Image>();
    }

    //Projectile collision
    void OnCollisionEnter(Collision Hit)
    {
        //Heavy
        if (Hit.gameObject.tag == "Heavy Projectile")
        {
            AddjustCurrentHealthEnemy(HeavyHealthDamage, 0);
        }

        //Sniper
        if (Hit.gameObject.tag == "Sniper Projectile")
        {
            AddjustCurrentHealthEnemy(SniperHealthDamage, 0);
        }

        //Normal rifle
        if (Hit.gameObject.tag == "Rifle Projectile")
        {
            AddjustCurrentHealthEnemy(RifleHealthDamage, 0);
        }
    }

    //Changes Enemy Bar to receive damage
    public void AddjustCurrentHealthEnemy(int healthDecrease, int healthIncrease)
    {
        //Minus human
        EnemyCurHealth -= healthDecrease;

        //Plus human
        EnemyCurHealth += healthIncrease;

        //Fix the health color and max value
        if (EnemyCurHealth > EnemyMaxHealth)
        {
            EnemyCurHealth = EnemyMaxHealth;
        }
        // Later checks override earlier ones: 75 gives green, 40 yellow, 20 red.
        if (EnemyCurHealth > 50.0f)
        {
            healthBar.color = new Color32(119, 174, 112, 255);
        }
        if (EnemyCurHealth <= 50.0f)
        {
            healthBar.color = new Color32(174, 167, 112, 255);
        }
        if (EnemyCurHealth <= 25.0f)
        {
            healthBar.color = new Color32(174, 112, 112, 255);
        }
        if (EnemyCurHealth <= 0.0f && !dead)
        {
            dead = true;
            if (GameObject.Find("SurvivalModeUI"))
            {
                // Score is only counted while a SurvivalModeUI object exists in the scene.
                SurvivalModeRules.CurrentScore += 1;
            }
            //Destory the enemy 
            GameObject.Find("Enemy Explosion").GetComponent<AudioSource>().Play();
            // Destroy is deferred, so the death effect still spawns at this position.
            Destroy(gameObject);
            //Explosion itself
            Instantiate(DeathEffect, gameObject.transform.position, gameObject.transform.rotation);
        }
    }

    //Constantly update health
    private void Update()
    {
        healthBar.fillAmount = EnemyCurHealth / EnemyMaxHealth;
        // Calling with zeros re-runs the colour and death checks each frame, covering health
        // changed directly without this method.
        AddjustCurrentHealthEnemy(0, 0);
    }
}
