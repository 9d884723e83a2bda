/*
 * Starts, stops and positions every ViewsGenerator under this object as a group. ViewGenerators
 * searches the children on each access. Start switches generation off, so nothing spawns until
 * StartGenerateViews is called.
 */
using UnityEngine;

public class ViewsGeneratorManager : MonoBehaviour
{
    public ViewsGenerator[] ViewGenerators
    {
        get
        {
            return GetComponentsInChildren<ViewsGenerator>();
        }
    }
    void Awake()
    {
    }

    void Start()
    {
        StopGenerateViews();
    }

    public void InitGeneratePosition(Vector3 pos)
    {
        transform.position = pos;
    }

    public void StartGenerateViews()
    {
        foreach (var viewsGenerator in ViewGenerators)
        {
            viewsGenerator.StartGenerateViews();
        }
    }

    public void StopGenerateViews()
    {
        foreach (var viewsGenerator in ViewGenerators)
        {
            viewsGenerator.StopGenerateViews();
        }
    }
}
