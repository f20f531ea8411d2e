using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests
{
    /// <summary>
    /// OfferOnCloses reassigns this after each reload, so later calls such as AdsNo reach the
    /// controller of the latest load.
    /// </summary>
    GuidController guid;

    public GamePlayTests()
    {
        Play.Load("GamePlay");
        // Fresh per test because xUnit builds a new GamePlayTests for each one, so each test
        // starts from the scene as Play.Load leaves it.
        guid = Play.Get<GuidController>("GuidController");
    }

    /// <summary>
    /// The tests read a kinematic Rigidbody as the character or car being held still while a panel
    /// or fade is up.
    /// </summary>
    bool Kinematic(string name) => Play.Get<Rigidbody>(name).isKinematic;

    /// <summary>
    /// Distance between the object's forward unit vector (its rotation applied to +Z) and the unit
    /// direction to the target: 0 when facing it exactly, 2 when facing straight away. For example,
    /// facing +Z with the target along +X gives about 1.414.
    /// </summary>
    static float FacingError(string name, string target)
    {
        // Plays the GamePlay scene through the Play helpers and checks what it shows. The
        // constructor reloads the scene from wiped prefs and reset GlobalConstant flags each time,
        // because xUnit builds a new instance for each test. Tests send trigger messages between
        // named objects and call the story panel's button handlers directly. They then step the
        // engine with Engine.Frame or with Engine.Run over some seconds, and read active flags,
        // kinematic rigidbodies, texts, coins, static flags and navmesh destinations. Any flag or
        // pref a test needs is set after the load, since loading resets them.
        Transform from = Play.Get(name).transform, to = Play.Get(target).transform;
        return Vector3.Distance(from.rotation * new Vector3(0, 0, 1), (to.position - from.position).normalized);
    }

    /// <summary>The remove-ads offer on each close of the story panel, as 1 (shown) or 0.</summary>
    string OfferOnCloses(int closes)
    {
        var shown = "";
        for (int i = 0; i < closes; i++)
        {
            // Engine.Load rather than Play.Load, so PlayerPrefs such as adscounter carry from one
            // load to the next; Play.Load would delete them and restart the count.
            Engine.Load("GamePlay");
            // One frame after loading, as Play.Load also runs, before the panel is closed.
            Engine.Frame();
            guid = Play.Get<GuidController>("GuidController");
            guid.ExitButton();
            shown += Play.Active("AdsCounterObj") ? "1" : "0";
        }
        return shown;
    }

    [Fact]
    public void StoryPointTypesSkipsAndStepsThroughTheStoryThenGivesCoinsAndTheNextPoint()
    {
        // With adscounter at 1, the close at the end of the story is not one on which the offer
        // shows (the next test shows it on the first close from 0), so the panel can shut and free
        // the player.
        PlayerPrefs.SetInt("adscounter", 1);
        Play.Contact("OnTriggerEnter", "Player", "Point1");
        var sentence = Play.Get<Text>("sentence");
        Assert.True(Play.Active("guidPannel") && !Play.Active("mainControl") && Kinematic("Player"));
        // The sentence is typed out over time, so right after the trigger only part of it is on
        // screen.
        Assert.True(sentence.text.Length > 0 && sentence.text.Length < guid.sentenceList[0].Length);
        // Skip shows the whole sentence once a frame has run, and swaps the skip button for
        // continue.
        guid.skipBtn();
        Engine.Frame();
        Assert.Equal(guid.sentenceList[0], sentence.text);
        Assert.True(Play.Active("btnContinue") && !Play.Active("btnSkip"));
        guid.ContinueButton();
        // Two seconds lets the second sentence finish typing.
        Engine.Run(2);
        Assert.Equal(guid.sentenceList[1], sentence.text);
        // Continuing past the last sentence closes the story and pays 200 coins.
        guid.ContinueButton();
        Assert.False(Play.Active("guidPannel") || Kinematic("Player") || GlobalConstant.isguide);
        Assert.Equal(200, Data.Instance.GetCoins());
        Assert.True(Play.Active("Point2") && Play.Active("PizzaBag") && !Play.Active("Point1Particle"));
        Assert.Same(Play.Get("Point2").transform, Play.Get<ArrowManager>("Player").target);
        // The arrow turns to its new target only when the next frame runs; the check allows an
        // error of up to three decimal places.
        Engine.Frame();
        Assert.Equal(0, FacingError("Arrow", "Point2"), 3);
    }

    [Fact]
    public void RemoveAdsOfferShowsOnTheFirstCloseThenEveryThirdAndNoReleasesThePlayer()
    {
        // Seven closes give shown, hidden, hidden, shown, hidden, hidden, shown: the first close
        // and then every third.
        Assert.Equal("1001001", OfferOnCloses(7));
        // The seventh close left the offer up, so the player stays held and the objective hidden
        // until the offer is answered.
        Assert.True(Kinematic("Player") && !Play.Active("ObjectivePanel"));
        guid.AdsNo();
        Assert.False(Kinematic("Player") || Play.Active("AdsCounterObj") || Play.Active("guidPannel"));
        Assert.True(Play.Active("mainControl") && Play.Active("ObjectivePanel"));
        PlayerPrefs.SetInt("RemoveAds", 1);
        Assert.Equal("00", OfferOnCloses(2));
    }

    [Fact]
    public void PaidRemoveAdsClosesTheOfferAndIsKept()
    {
        guid.ExitButton();
        // Yes while the store answers unpaid leaves the offer open.
        guid.AdsYes();
        Assert.True(Play.Active("AdsCounterObj"));
        // Makes purchases succeed from here on; Play.Load sets the answer back to unpaid for each
        // test.
        Store.AnswerPaidForTests(true);
        guid.AdsYes();
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.False(Play.Active("AdsCounterObj") || Kinematic("Player"));
    }

    [Fact]
    public void PickupSeatsThePassengerAndDropLetsItOutThenTheCarGoes()
    {
        var passenger = Play.Get<AIPassenger>("Passenger");
        // Shown by hand first; in the story test Point2 only becomes active after the first point
        // is done.
        Play.Get("Point2").SetActive(true);
        Play.Contact("OnTriggerEnter", "Car", "Point2");
        Assert.True(Kinematic("Car") && passenger.enabled && GlobalConstant.passengerInCar);
        Assert.Same(Play.Get("Point3").transform, Play.Get<ArrowManager>("Player").target);
        // Three seconds lets the passenger reach Seat2 to within 0.01, after which the car is free
        // and the passenger's script is off again.
        Engine.Run(3);
        Assert.Equal(0, Vector3.Distance(passenger.transform.position, Play.Get("Seat2").transform.position), 2);
        Assert.False(Kinematic("Car") || passenger.enabled);
        Play.Contact("OnTriggerEnter", "Car", "Point3");
        // One second into the drop the fade is fully opaque; two more seconds clear it, with the
        // passenger left at Door2nd.
        Engine.Run(1);
        Assert.Equal(1, Play.Get<Image>("Fade").color.a);
        Engine.Run(2);
        Assert.Equal(0, Play.Get<Image>("Fade").color.a);
        Assert.Equal(0, Vector3.Distance(passenger.transform.position, Play.Get("Door2nd").transform.position), 2);
        Assert.False(Kinematic("Car") || passenger.enabled || GlobalConstant.passengerInCar);
    }

    [Fact]
    public void WeaponPointShowsTheBoxesHidesTheArrowAndHoldsTheCarThroughTheFade()
    {
        Play.Get("Point4").SetActive(true);
        Play.Contact("OnTriggerEnter", "Car", "Point4");
        Assert.True(Play.Active("WeaponBoxes") && !Play.Active("Arrow") && Kinematic("Car"));
        // Two seconds covers the fade, after which the car may move again.
        Engine.Run(2);
        Assert.False(Kinematic("Car"));
    }

    [Fact]
    public void OnFootAtAVehiclePointNothingHappensAndTheCarStillPicksUp()
    {
        Play.Get("Point2").SetActive(true);
        Play.Contact("OnTriggerEnter", "Player", "Point2");
        Assert.False(Play.Active("guidPannel") || Kinematic("Player"));
        // A true result shows Point2 still took the car's contact after the player's visit.
        Assert.True(Play.Contact("OnTriggerEnter", "Car", "Point2"));
        Assert.True(Play.Get<AIPassenger>("Passenger").enabled);
    }

    [Fact]
    public void ACarAtAStoryPointOnlyHidesItsIconAndAPointFiresOnce()
    {
        Play.Contact("OnTriggerEnter", "Car", "Point1");
        // The car only switches off Point1's minimap icon; no story opens and the car is not held.
        Assert.False(Play.Get<bl_MiniMapItem>("Point1").enabled || Play.Active("guidPannel") || Kinematic("Car"));
        Assert.True(Play.Contact("OnTriggerEnter", "Player", "Point1"));
        // Once fired, the point reports false for a second touch and pays nothing more, so coins
        // stay at 200.
        Assert.False(Play.Contact("OnTriggerEnter", "Player", "Point1"));
        Assert.Equal(200, Data.Instance.GetCoins());
    }

    [Fact]
    public void EnemyHitsCostHealthOnlyInAFightAndDeathComesOnce()
    {
        // Outside a fight an enemy fist costs nothing; health starts at 100.
        Play.Contact("OnTriggerEnter", "Player", "EnemyFist");
        Assert.Equal(100, GlobalConstant.playerHealth);
        GlobalConstant.isEnemyFight = true;
        Play.Contact("OnTriggerEnter", "Player", "EnemyFist");
        // Each hit in a fight costs 1 and spawns a Blood clone, gone after about a second.
        Assert.Equal(99, GlobalConstant.playerHealth);
        Assert.True(Play.Active("Blood(Clone)"));
        Engine.Run(1.1f);
        Assert.DoesNotContain(Engine.objects, o => o.name == "Blood(Clone)");
        // Zero health ends the game on the next frame and turns control off; control switched back
        // on stays on, so death is handled once.
        GlobalConstant.playerHealth = 0;
        Engine.Frame();
        var control = Play.Get<ThirdPersonUserControl>("Player");
        Assert.True(GlobalConstant.isGameOver && !control.enabled && Play.Get<Animator>("Player").GetBool("isDead"));
        control.enabled = true;
        Engine.Frame();
        Assert.True(control.enabled);
    }

    [Fact]
    public void HealthBagRefillsOnlyAHurtPlayerAndCoinsAndTheGunShopCount()
    {
        // A player at full health leaves the bag in place.
        Play.Contact("OnTriggerEnter", "Player", "HealthBag");
        Assert.True(Play.Active("HealthBag"));
        GlobalConstant.playerHealth = 40;
        Play.Contact("OnTriggerEnter", "Player", "HealthBag");
        Assert.Equal(100, GlobalConstant.playerHealth);
        Assert.DoesNotContain(Engine.objects, o => o.name == "HealthBag");
        Play.Contact("OnTriggerEnter", "Player", "Coin");
        // A coin adds 20, 30 or 40 to the empty purse, and the money label shows the new total.
        Assert.Contains(Data.Instance.GetCoins(), new[] { 20, 30, 40 });
        Assert.Equal(Data.Instance.GetCoins().ToString(), Play.Get<Text>("moneyText").text);
        Play.Contact("OnTriggerStay", "Player", "GunShop");
        Assert.True(GlobalConstant.isOnGunShopingPoint);
        Play.Contact("OnTriggerExit", "Player", "GunShop");
        Assert.False(GlobalConstant.isOnGunShopingPoint);
    }

    [Fact]
    public void PedestrianWalksToARandomSpotAndAKickDuringAnAttackTurnsItOnThePlayer()
    {
        var agent = Play.Get<NavMeshAgent>("Pedestrian1");
        // Each pedestrian starts off toward a spot within 10 units of where it stands.
        Assert.InRange(Vector3.Distance(agent.destination, Play.Get("Pedestrian1").transform.position), 0, 10);
        Play.Get("Player").transform.position = new Vector3(1, 0, 2);
        Play.Contact("OnTriggerEnter", "Pedestrian1", "PlayerFist");
        // A kick outside an attack does not send it at the player.
        Assert.NotEqual(1, agent.destination.x);
        GlobalConstant.isAttack = true;
        Play.Contact("OnTriggerEnter", "Pedestrian1", "PlayerFist");
        Assert.Equal(new Vector3(1, 0, 2), agent.destination);
        var animator = Play.Get<Animator>("Pedestrian1");
        Assert.True(animator.GetBool("isAttack") && !animator.GetBool("isRun"));
        // Reaching the player's spot makes it pick a new destination on the next frame.
        Play.Get("Pedestrian1").transform.position = agent.destination;
        Engine.Frame();
        Assert.NotEqual(new Vector3(1, 0, 2), agent.destination);
    }

    /// <summary>
    /// isRun of Pedestrian1, 2 and 3 in that order, the tests' sign that each one is fleeing.
    /// </summary>
    bool[] Fled() => new[] { 1, 2, 3 }.Select(i => Play.Get<Animator>("Pedestrian" + i).GetBool("isRun")).ToArray();

    [Theory]
    [InlineData("runOnFire")]
    [InlineData("policeManActive")]
    public void OnAShotOrThePoliceEveryCharacterNearFleesInOnePass(string flag)
    {
        // Sets the named public static field by reflection; Play.Load resets every such field for
        // each test.
        typeof(GlobalConstant).GetField(flag).SetValue(null, true);
        Engine.Run(0.3f);
        Assert.Equal(new[] { true, true, true }, Fled());
        Assert.True(Play.Get<NavMeshAgent>("Pedestrian1").destination.z > 5);
    }

    [Fact]
    public void ACharacterOutsideTheRadiusOrDisabledDoesNotFlee()
    {
        // At x = 40 Pedestrian1 is outside the flee radius and Pedestrian2's controller is off, so
        // only Pedestrian3 runs.
        Play.Get("Pedestrian1").transform.position = new Vector3(40, 0, 0);
        Play.Get<AICharacterControl>("Pedestrian2").enabled = false;
        GlobalConstant.runOnFire = true;
        Engine.Run(0.3f);
        Assert.Equal(new[] { false, false, true }, Fled());
    }

    [Fact]
    public void HeadTurnsToFaceItsTarget()
    {
        Play.Get("Player").transform.position = new Vector3(6, 2, 0);
        Engine.Frame();
        // After one frame the head points at the moved player to within three decimal places.
        Assert.Equal(0, FacingError("Head", "Player"), 3);
    }

    [Fact]
    public void MoverGoesBackAndForthBetweenMinusFourAndFour()
    {
        var mover = Play.Get("Mover").transform;
        float min = 0, max = 0;
        // At a fixed 1/60 s a frame, 600 frames make ten seconds, enough to reach both ends; the
        // ranges allow about a tenth of a unit either side of 4 and -4.
        for (int i = 0; i < 600; i++)
        {
            Engine.Frame();
            min = System.Math.Min(min, mover.position.x);
            max = System.Math.Max(max, mover.position.x);
        }
        Assert.InRange(max, 3.9f, 4.11f);
        Assert.InRange(min, -4.11f, -3.9f);
    }
}
