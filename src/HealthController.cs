/*
 * Tracks the player's health in GlobalConstant.playerHealth, which the trigger handlers here
 * change. Each frame copies it into HP and runs the death steps once. An enemy hit during an enemy
 * fight takes away 1 point, a health bag refills to 100, a money pickup adds a random 20, 30 or 40
 * coins, and standing in the gun shop point raises a flag.
 */
using UnityEngine;
using HWRWeaponSystem;

public class HealthController : MonoBehaviour
{
    Animator animator;
    ThirdPersonUserControl controler;
    public GameObject bloodparticle;
    public Transform particlePos;
    SoundManger soundManager;
    GamePlayStore gamePlayStore;
    public float HP = 100.0f;
    bool isDead;
    bool ishited;
    /// <summary>
    /// Coin amounts for one money pickup, chosen at random.
    /// </summary>
    int[] coins = new int[] { 20, 30, 40 };

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        controler = GetComponent<ThirdPersonUserControl>();
        GlobalConstant.playerHealth = HP;
        soundManager = FindObjectOfType<SoundManger>();
        // Health starts at 100 on every Start, which replaces the value just copied from HP.
        GlobalConstant.playerHealth = 100;
        GlobalConstant.isFastRunnig = false;
        gamePlayStore = FindObjectOfType<GamePlayStore>();
    }


    void PlayerDead()
    {
        animator.SetBool("isDead", true);
        controler.enabled = false;
    }

    void Update()
    {
        HP = GlobalConstant.playerHealth;
        // isDead makes the game-over steps run once, even though health stays at or below 0 on
        // every later frame.
        if (HP <= 0 && !isDead)
        {
            GlobalConstant.isGameOver = true;
            PlayerDead();
            isDead = true;
            GetComponent<ThirdPersonUserControl>().enabled = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "EnemyfightingOrgan" && GlobalConstant.isEnemyFight)
        {
            soundManager.PlayerHitedSound();
            print("istriggerCall");
            // Each enemy hit takes 1 point, so full health lasts 100 hits.
            GlobalConstant.playerHealth -= 1;

            if (WeaponSystem.Pool != null)
            {
                WeaponSystem.Pool.Instantiate(bloodparticle, particlePos.transform.position, particlePos.transform.rotation, 1.0f);
            }
        }

        // The bag is used only below 100, so at full health it stays in the scene.
        if (other.gameObject.tag == "healthBag" && GlobalConstant.playerHealth < 100)
        {
            GlobalConstant.playerHealth = 100;
            Destroy(other.gameObject);
         
        }

        if (other.gameObject.tag == "money")
        {
            int coinVolume = Data.Instance.GetCoins();
            // Range with int bounds leaves out the maximum, so the index is 0, 1 or 2.
            coinVolume += coins[UnityEngine.Random.Range(0, coins.Length)];
            Data.Instance.SetCoins(coinVolume);
            gamePlayStore.moneyText.text = Data.Instance.GetCoins() + string.Empty;
            Destroy(other.gameObject);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "GunShopingPoint")
        {
            GlobalConstant.isOnGunShopingPoint = true;
        }
    }
    /// <summary>
    /// Any trigger exit clears the flag; OnTriggerStay sets it again on each physics step while the
    /// player is still inside the shop point.
    /// </summary>
    private void OnTriggerExit()
    {
        GlobalConstant.isOnGunShopingPoint = false;
    }


    /// <summary>
    /// Switches back on the animator, collider and character controllers that death turned off.
    /// </summary>
    void RecoverPlayer()
    {
        animator.enabled = true;
        GetComponent<CapsuleCollider>().enabled = true;
        GetComponent<ThirdPersonCharacter>().enabled = true;
        GetComponent<ThirdPersonUserControl>().enabled = true;
    }

}
