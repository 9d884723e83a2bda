/*
 * Centre piece of a ColorDoor: while enabled, touching it scores the door as a centre pass. The
 * door's OnPlayerTrigDoor broadcast hides and disables it until OnReset.
 */
using UnityEngine;
using DG.Tweening;

public class DoorCenter : MonoBehaviour {
    [SerializeField]
    ColorDoor door;

    void OnReset () {
        GetComponent<Collider>().enabled = true;
        GetComponent<Renderer>().enabled = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && GetComponent<Collider>().enabled)
        {
            door.TrigDoor(true);
        }
    }

    void OnPlayerTrigDoor()
    {
        GetComponent<Collider>().enabled = false;
        GetComponent<Renderer>().enabled = false;
    }
}
