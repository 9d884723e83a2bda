/*
 * Base for door reactions: the BonusDoor broadcast reaches OnPlayerTrigDoor, which passes this
 * object's door to OnTrigBonus.
 */
using UnityEngine;

[RequireComponent(typeof(BonusDoor))]
public class BonusHandler : MonoBehaviour
{
    BonusDoor bonusDoor;

    void Awake()
    {
        bonusDoor = this.GetComponent<BonusDoor>();
    }

    void OnPlayerTrigDoor()
    {
        OnTrigBonus(bonusDoor);
    }

    protected virtual void OnTrigBonus(BonusDoor bonusDoor)
    {

    }
}
