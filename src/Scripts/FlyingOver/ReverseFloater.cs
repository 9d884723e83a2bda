/*
 * Slides its object along local x at speed units per second and reverses each time duration
 * seconds pass. With speed 1 and duration 2 it goes 2 units and back. OnReset restores the
 * starting position and disables the component.
 */
using UnityEngine;

public class ReverseFloater : MonoBehaviour
{
    public float duration;

    [SerializeField]
    float speed = 1;

    Vector3 originPosition;
    float timer;
    float direction = 1;

    void Awake()
    {
        originPosition = transform.localPosition;
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= duration)
        {
            timer = 0;
            direction = -direction;
        }
        var p = transform.localPosition;
        p.x += direction * speed * Time.deltaTime;
        transform.localPosition = p;
    }

    void OnReset()
    {
        transform.localPosition = originPosition;
        timer = 0;
        direction = 1;
        enabled = false;
    }
}
