using UnityEngine;

/// <summary>
/// No behaviour; its Start and Update are empty.
/// </summary>
public class CollisionSimulator : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
