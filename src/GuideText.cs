/*
 * Marks a map point that moves the guided story on when the Player or a P_Vehicle reaches it. A
 * foot point, with no passenger, drop or weapon flag, hands its sentences to GuidController,
 * freezes the player and switches on the next points. A vehicle point with one of those flags
 * stops the car, and it can show weapon boxes, seat or release a passenger, and fade the screen.
 * Both kinds turn off their own particle and SphereCollider, can pay moneyGive coins, and point
 * the ArrowManager at nextPoint[0]. FadeIn schedules FadeOut two seconds later, and FadeOut frees
 * the car body stored at a weapon point.
 */
using UnityEngine;

public class GuideText : MonoBehaviour
{
    public string[] sentenceList;
    public GameObject particle;
    public GuidController guidController;
    public GameObject continubtn;
    public bool isMoneyRecieve;
    /// <summary>
    /// Coins added to Data when isMoneyRecieve is set.
    /// </summary>
    public int moneyGive = 200;
    public bool isPassengerPoint;
    public bool isPizzaShop;
    public bool isPassengerDrop;
    public bool isFadeScreen;
    public bool isWeaoponPickUpPoint;
    /// <summary>
    /// Every entry is switched on when this point is reached; the first one becomes the arrow
    /// target unless isArrowHide hides the arrow.
    /// </summary>
    public GameObject[] nextPoint;
    public AIPassenger aiPassenger;
    public FadeInFadeOut fadeInOut;
    /// <summary>
    /// Filled only at weapon pick-up points, so FadeOut makes only that car non-kinematic again.
    /// </summary>
    Rigidbody body;
    public bl_MiniMapItem mapIcon;
    public bool isArrowHide;

    private void Start()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Only points with no passenger or weapon role show the story on foot.
            if (!isPassengerPoint && !isPassengerDrop && !isWeaoponPickUpPoint)
            {
                mapIcon.HideItem();
                guidController.btnSkip.SetActive(true);
                GlobalConstant.isguide = true;
                // Zero forward speed and a kinematic body hold the player still while the text
                // plays; GuidController's exit and ads handlers release the body.
                other.GetComponent<Animator>().SetFloat("Forward", 0);
                other.GetComponent<Rigidbody>().isKinematic = true;
                particle.SetActive(false);
                // Disabling the trigger collider stops this point from firing again.
                GetComponent<SphereCollider>().enabled = false;
                // Must come before ShowText, which reads sentenceList[turn] straight away.
                guidController.sentenceList = sentenceList;
                guidController.ShowText();
                other.GetComponent<ArrowManager>().target = nextPoint[0].transform;

                if (isMoneyRecieve)
                {
                    int v_Coins = Data.Instance.GetCoins();
                    v_Coins += moneyGive;
                    Data.Instance.SetCoins(v_Coins);
                }
                if (nextPoint != null)
                {
                    for (int i = 0; i <= nextPoint.Length - 1; i++)
                    {
                        nextPoint[i].SetActive(true);
                    }
                }
                if (isPizzaShop)
                {
                    other.GetComponent<ArrowManager>().BagOn();
                }
            }
        }

        // This is not an else, so both tag checks run; any vehicle entry hides the map icon, but
        // only a flagged point acts on it.
        if (other.gameObject.tag == "P_Vehicle")
        {
            mapIcon.HideItem();
            if (isPassengerPoint || isPassengerDrop || isWeaoponPickUpPoint)
            {
                if (isWeaoponPickUpPoint)
                {
                    other.GetComponent<CarComponents>().weaponBoxes.SetActive(true);
                    body = other.GetComponent<Rigidbody>();
                }
                // A kinematic body with zero velocity halts the car. Of the vehicle points in this
                // class, only a weapon point lets the car go again, through body in FadeOut.
                other.GetComponent<Rigidbody>().isKinematic = true;
                particle.SetActive(false);
                GetComponent<SphereCollider>().enabled = false;
                other.GetComponent<Rigidbody>().velocity = Vector3.zero;

                if (isMoneyRecieve)
                {
                    int v_Coins = Data.Instance.GetCoins();
                    v_Coins += moneyGive;
                    Data.Instance.SetCoins(v_Coins);
                }
                if (nextPoint != null)
                {
                    for (int i = 0; i <= nextPoint.Length - 1; i++)
                    {
                        nextPoint[i].SetActive(true);
                    }
                }
                    if (isArrowHide)
                    {
                        FindObjectOfType<ArrowManager>().arrow.SetActive(false);
                    }
                    else
                    {
                        FindObjectOfType<ArrowManager>().target = nextPoint[0].transform;
                    }

                // Seats the passenger by giving aiPassenger the car's second door, seat and handle
                // trigger, and sets the global in-car flags.
                if (isPassengerPoint)
                {
                    GlobalConstant.passengerInCar = true;
                    GlobalConstant.isTagChanged = true;
                    aiPassenger.enabled = true;
                    aiPassenger.doorPoint = other.GetComponent<CarComponents>().door2nd;
                    aiPassenger.sitPoint = other.GetComponent<CarComponents>().sitPoint2;
                    aiPassenger.triggerHandle = other.GetComponent<CarComponents>().handleTrigger2;
                }
                if (isPassengerDrop)
                {
                    // FindObjectOfType takes whichever active AIPassenger it finds in the scene,
                    // not the aiPassenger field.
                    FindObjectOfType<AIPassenger>().enabled = true;
                    GlobalConstant.passengerInCar = false;
                    GlobalConstant.isTagChanged = false;
                }
                if (isFadeScreen)
                {
                    FadeIn();
                }
            }
        }
    }

    void FadeIn()
    {
        fadeInOut.FadeIn();
        // Invoke calls FadeOut by name after 2 seconds, so the screen stays dark that long.
        Invoke("FadeOut", 2.0f);
    }

    void FadeOut()
    {
        fadeInOut.FadeOut();
        if (body != null)
        {
            body.isKinematic = false;
        }
    }
}
