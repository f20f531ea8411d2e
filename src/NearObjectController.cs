/*
 * Every 0.2 s collects the AICharacterControl characters within radius of areaCenterPoint. When
 * GlobalConstant reports gunfire or an active policeman, it calls RunOnFire on each enabled one
 * and clears the flag that set it off. The scanning coroutine runs for as long as this object is
 * active.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NearObjectController : MonoBehaviour
{
    public Transform areaCenterPoint;
    public List<AICharacterControl> nearObjects = new List<AICharacterControl>();
    Collider[] objects;
    public float radius = 30;
    StatusInGame status;

    private void Start()
    {

        // Clears the flag at start so a value left over from earlier play does not set off a scan.
        GlobalConstant.runOnFire = false;
        StartCoroutine(FindNearestObject());
    }


    public IEnumerator FindNearestObject()
    {
        while (true)
        {
            objects = Physics.OverlapSphere(areaCenterPoint.transform.position, radius);
            // A character with several colliders in range shows up once per collider, so it gets
            // RunOnFire that many times.
            nearObjects = objects
                .Where(e => e.GetComponent<AICharacterControl>() != null)
                .Select(d => d.GetComponent<AICharacterControl>())
                .ToList();

            nearObjects = nearObjects.Where(d => d != null).ToList();
            if (nearObjects.Count > 0)
            {
                // IsFire clears only runOnFire, so while isHumanFireOnCar stays true, each 0.2 s
                // scan calls it again.
                if (GlobalConstant.runOnFire || GlobalConstant.isHumanFireOnCar)
                {
                    IsFire();
                }
                if (GlobalConstant.policeManActive)
                {
                    PoliceManFire();
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    public enum CharacterAction
    {
        Fighter,
        Runner,
        Shooter,
        PoliceManStatic,
        PoliceMan,
        Other
    }

    /// <summary>
    /// Runs from the end of the list, so removing a character that flees skips none.
    /// </summary>
    public void IsFire()
    {
        for (int i = nearObjects.Count - 1; i >= 0; i--)
        {
            if (nearObjects[i].enabled)
            {
                nearObjects[i].RunOnFire();
                nearObjects.RemoveAt(i);
            }
        }
        GlobalConstant.runOnFire = false;
    }

    /// <summary>
    /// Works like IsFire but clears policeManActive instead.
    /// </summary>
    public void PoliceManFire()
    {
        for (int i = nearObjects.Count - 1; i >= 0; i--)
        {
            if (nearObjects[i].enabled)
            {
                nearObjects[i].RunOnFire();
                nearObjects.RemoveAt(i);
            }
        }
        GlobalConstant.policeManActive = false;
    }
}
